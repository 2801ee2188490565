/*
 * Shows one stat entry on a building tab: the value of the stat configured in
 * HeroXpModifierStatIdByCommandCenter, formatted by the stats system's formatting helper. The
 * description is computed before spawning, so the entry is created with its text already set.
 */
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.WorldMap.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Buildings.Widgets
{
    public class CommandCenterStatTab : TabWidget<BuildingScreenParameters>
    {
        [SerializeField]
        protected WodIdAsset HeroXpModifierStatIdByCommandCenter;

        [SerializeField] 
        [SlotConstrain(typeof(StatEntry))]
        protected StatEntrySlotContent XpBoost;

        protected override IPromise InitializeData()
        {
            MillenniumStatsSystem millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();
            double heroXpModifierValueByBuilding =
                millenniumStatsSystem.GetStatValueById(HeroXpModifierStatIdByCommandCenter.Id);
            XpBoost.Parameters.Description = millenniumStatsSystem.StatFormattingHelper.Text(heroXpModifierValueByBuilding,
                HeroXpModifierStatIdByCommandCenter.Id);
            
            // Base initialization completes before the stat entry is spawned with the prepared
            // description.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(XpBoost, XpBoost.Parameters)
            );
        }
    }
}
