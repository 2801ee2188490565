/*
 * A list entry that shows a section title above a nested entry list, both filled from the same
 * model fields. InitializeData copies the title id, item entries and entry ids into the slot
 * parameters, then spawns both slots and combines the two spawn promises with Promise.All.
 * ApplyParameters later rewrites those slot parameters from the new model. It then pushes them
 * into the widgets the slots already hold instead of spawning them again.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.UI.Widgets.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class CraftingItemsListEntry : ListEntry<ItemsWithSectionTitleListEntryParameters>, IEntryListEntry
    {
        [SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent SectionTitle;
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent ItemsList;

        public EntryList GetEntryList()
        {
            return ItemsList.As<EntryList>();
        }

        protected override IPromise InitializeData()
        {
            SectionTitle.Parameters.Text = Model.SectionTitleId;
            ItemsList.Parameters.EntriesParameters = Model.ItemsList;
            ItemsList.Parameters.EntriesIds = Model.ItemsListIds;

            return Promise.All(SpawnContentInLayout(SectionTitle, SectionTitle.Parameters),
                SpawnContentInLayout(ItemsList, ItemsList.Parameters));
        }

        public override void ApplyParameters(ItemsWithSectionTitleListEntryParameters parameters)
        {
            base.ApplyParameters(parameters);

            SectionTitle.Parameters.Text = Model.SectionTitleId;
            SectionTitle.As<SectionTitle>().ApplyParameters(SectionTitle.Parameters);
            ItemsList.Parameters.EntriesParameters = Model.ItemsList;
            ItemsList.Parameters.EntriesIds = Model.ItemsListIds;
            ItemsList.As<EntryList>().UpdateData(ItemsList.Parameters);
        }

        /// <summary>
        /// Explicit IEntryListEntry implementation; returns the same nested list as the public
        /// GetEntryList, typed as Widget.
        /// </summary>
        Widget IEntryListEntry.GetEntryList()
        {
            return ItemsList.As<EntryList>();
        }
    }
}
