/*
 * Fills one hero stat row with a skill level's name, its ability names and its ability bonus text.
 * All three strings are looked up from HeroSystem by the model's HeroSkillLevelWodId, and the base
 * initialisation is returned afterwards.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroStatEntry : ListEntry<HeroStatEntryParameters>
    {
        [SerializeField] protected TextMoonshots Header;
        [SerializeField] protected TextMoonshots BonusNames;
        [SerializeField] protected TextMoonshots BonusValues;

        protected override IPromise InitializeData()
        {
            
            var heroSys = Systems.Get<HeroSystem>();

            Header.text           = heroSys.GetSkillLevelName(Model.HeroSkillLevelWodId);
            BonusNames.text       = heroSys.GetSkillAbilityNamesString(Model.HeroSkillLevelWodId);
            BonusValues.text      =  heroSys.GetSkillAbilityBonusesString(Model.HeroSkillLevelWodId, null);
            
            return base.InitializeData();
        }
    }
}
