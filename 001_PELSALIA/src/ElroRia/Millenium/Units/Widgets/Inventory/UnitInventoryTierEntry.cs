/*
 * Shows one inventory tier as a label above a grid of asset entries, fed by the tier's parameter
 * list and id list. The label and the grid are spawned together at initialization. Later updates
 * only swap the grid's lists and ask the grid to update. GetEntryList returns the grid as the
 * widget that holds the tier's entries.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Units.Widgets.Inventory
{
    public class UnitInventoryTierEntry : ListEntry<UnitInventoryTierEntryParameters>, IEntryListEntry
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent TierLabel;

        [SerializeField]
        [SlotConstrain(typeof(EntryGrid))]
        protected EntryGridSlotContent UnitGrid;

        protected override IPromise InitializeData()
        {
            TierLabel.Parameters.Text = Model.TierLabel;
            // Parameters and ids are passed as the paired lists the tab built in matching order.
            UnitGrid.Parameters.EntriesParameters = Model.UnitEntryParamList;
            UnitGrid.Parameters.EntriesIds = Model.UnitEntryIdList;

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TierLabel, TierLabel.Parameters),
                SpawnContentInLayout(UnitGrid, UnitGrid.Parameters));
        }

        /// <summary>
        /// Only the grid entries and their ids are updated here, so the tier label set during
        /// initialization stays as it was.
        /// </summary>
        public override void ApplyParameters(UnitInventoryTierEntryParameters parameters)
        {
            UnitGrid.Parameters.EntriesParameters = parameters.UnitEntryParamList;
            UnitGrid.Parameters.EntriesIds = parameters.UnitEntryIdList;
            // The grid receives the new lists before base.ApplyParameters runs.
            UnitGrid.As<EntryGrid>().UpdateData(UnitGrid.Parameters);
            base.ApplyParameters(parameters);
        }

        public Widget GetEntryList()
        {
            return UnitGrid.As<EntryGrid>();
        }
    }
}
