/*
 * Tab shown while an upgrade is running. After base initialization it spawns only a label, using
 * whatever parameters the label slot holds.
 */
using ElroRia.Millenium.Buildings.Widgets.Parameters;

namespace ElroRia.Millenium.Buildings.Widgets.ConstructionAndUpgrade
{
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    
    public sealed class BuildingOnUpgradeTab : TabWidget<BuildingScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UpgradeInProgressLabel;
        
        protected override IPromise InitializeData()
        {
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(UpgradeInProgressLabel, UpgradeInProgressLabel.Parameters)
            );
        }
    }
}
