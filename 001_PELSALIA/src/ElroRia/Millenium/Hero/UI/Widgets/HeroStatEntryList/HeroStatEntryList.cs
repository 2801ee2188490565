/*
 * Keeps a hero stat list in step with the hero's skills. Each id returned by GetHeroSkillsIds
 * becomes one HeroStatEntryParameters in the model. Every HeroSystemUpdated rebuilds that
 * parameter list from scratch and passes the model to UpdateData.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Widgets.HeroStatEntryList
{
    public class HeroStatEntryList : EntryListBase<EntryListParameters>
    {
        private HeroSystem _heroSystem;
        
        protected override IPromise InitializeEntries()
        {
            _heroSystem = Systems.Get<HeroSystem>();
            
            var unlockedSkills = _heroSystem.GetHeroSkillsIds();
            
            // A new list replaces any earlier one, so ids never accumulate across calls, and an
            // empty id collection leaves it empty.
            Model.EntriesParameters = new List<object>();
            for (int i = 0; i < unlockedSkills.Count; i++)
            {
                Model.EntriesParameters.Add(new HeroStatEntryParameters
                {
                    HeroSkillLevelWodId =  unlockedSkills[i],
                });
            }

            return base.InitializeEntries();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            
            // _heroSystem is only assigned in InitializeEntries, so this relies on that having run
            // first.
            _heroSystem.HeroSystemUpdated += OnHeroSystemUpdated;
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            
            _heroSystem.HeroSystemUpdated -= OnHeroSystemUpdated;
        }

        private void OnHeroSystemUpdated()
        {
            var skillsIds = _heroSystem.GetHeroSkillsIds();
            
            Model.EntriesParameters = new List<object>();
            for (int i = 0; i < skillsIds.Count; i++)
            {
                Model.EntriesParameters.Add(new HeroStatEntryParameters
                {
                    HeroSkillLevelWodId =  skillsIds[i],
                });
            }
            
            // The model object is reused, with only its EntriesParameters swapped before being
            // handed back to the base list.
            UpdateData(Model);
        }
    }
}
