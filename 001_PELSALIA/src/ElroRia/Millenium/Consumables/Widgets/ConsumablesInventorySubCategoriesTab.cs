/*
 * Builds the sub-category list for the inventory screen. Owned consumables of the tab's category
 * are grouped into one entry per sub-category. For the alliance store, the store's stock is merged
 * in so items can be bought even when none are owned. GetItemsList runs when the base tab
 * initializes and again on every player inventory or alliance store update, and the rebuilt
 * entries are pushed into the list that is already spawned. Ids reported through
 * OnLastConsumableUsed are kept in a set that is merged into every rebuild until InitializeData
 * clears it.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
    using System.Collections.Generic;
    using PELSALIA.Millennium;
    using ElroRia.Moonshots.Millenium.Consumables;
    using ElroRia.Moonshots.Millenium.Consumables.Metadata;
    using ElroRia.Moonshots.Millenium.Inventory.Events;
    using ElroRia.Moonshots.Shared;

    public sealed class ConsumablesInventorySubCategoriesTab : ConsumablesSubCategoriesTab
    {
        /// <summary>
        /// Consumable ids that stay listed even when the inventory no longer returns them.
        /// OnLastConsumableUsed fills it and only InitializeData empties it, so these ids survive
        /// rebuilds caused by inventory updates.
        /// </summary>
        private readonly List<int> _forceDisplayConsumables = new List<int>();

        protected override IPromise InitializeData()
        {
            // Cleared before base.InitializeData, whose GetItemsList call would otherwise still
            // show consumables forced in during an earlier initialization.
            _forceDisplayConsumables.Clear();

            return base.InitializeData();
        }

        protected override List<ConsumablesSubcategoryEntryParameters> GetItemsList(int storeId)
        {
            var subcategories = new List<ConsumablesSubcategoryEntryParameters>();

            // Owned entries are added first so the alliance merge below can find them by
            // sub-category id and extend them instead of adding a second entry.
            AddInventoryConsumables(storeId, ref subcategories);

            if (storeId == Systems.Get<ConsumablesSystem>().AllianceStoreId)
            {
                AddUnlimitedAllianceStoreInventory(storeId, ref subcategories);
            }

            // Orders entries by the group display order of their sub-category (see CompareTo), so
            // the order in which the dictionary keys were built does not matter.
            subcategories.Sort();

            return subcategories;
        }

        private void AddInventoryConsumables(int storeId, ref List<ConsumablesSubcategoryEntryParameters> result)
        {
            var consumablesIds = Systems.Get<InventorySystem>().GetInventoryConsumables(storeId);
            // Forced ids are merged in so a consumable that was just used up keeps its
            // sub-category entry.
            consumablesIds.AddRangeDistinct(_forceDisplayConsumables);

            var subcategoriesIds = new Dictionary<int, List<int>>();

            for (var i = 0; i < consumablesIds.Count; i++)
            {
                var consumableWodData = Systems.Get<ConsumablesSystem>().GetConsumableByWod(consumablesIds[i]);
                // Only consumables of this tab's category are grouped. Each id goes under its
                // sub-category key; for example, ids 7 and 3 in sub-category 20 give 20 -> [7, 3],
                // which is sorted to [3, 7] below.
                if (consumableWodData.CategoryWodId == Model.CategoryId)
                {
                    if (!subcategoriesIds.ContainsKey(consumableWodData.SubCategoryWodId))
                    {
                        subcategoriesIds.Add(consumableWodData.SubCategoryWodId, new List<int>());
                    }

                    subcategoriesIds[consumableWodData.SubCategoryWodId].Add(consumableWodData.Id);
                }
            }

            foreach (var subCategoryId in subcategoriesIds.Keys)
            {
                subcategoriesIds[subCategoryId].Sort();
                // Owned entries are marked as not a store screen and carry OnLastConsumableUsed as
                // their callback.
                result.Add(new ConsumablesSubcategoryEntryParameters().Set(
                    Model.CategoryId,
                    subCategoryId,
                    subcategoriesIds[subCategoryId],
                    false,
                    storeId,
                    OnLastConsumableUsed));
            }
        }

        /// <summary>
        /// Merges the alliance store's stock for this category into the entries already built. An
        /// entry's ItemId is its sub-category id, which is how the store's sub-categories are
        /// matched.
        /// </summary>
        private void AddUnlimitedAllianceStoreInventory(int storeId, ref List<ConsumablesSubcategoryEntryParameters> result)
        {
            var consumablesPerSubcategory = Systems.Get<ConsumablesSystem>()
                .GetStoreConsumablesPerCategory(Model.CategoryId, storeId);

            foreach (var subcategory in consumablesPerSubcategory.Keys)
            {
                var matchingSubcategory = result.Find((entry) => entry.ItemId == subcategory);

                if (matchingSubcategory != null)
                {
                    var data = consumablesPerSubcategory[subcategory];

                    for (var i = 0; i < data.Count; i++)
                    {
                        var wod = data[i];
                        // Store items are appended to the owned list; an item both owned and
                        // stocked is kept once.
                        if (!matchingSubcategory.ItemsIds.Contains(wod.Id))
                        {
                            matchingSubcategory.ItemsIds.Add(wod.Id);
                        }
                    }

                    // Re-sorted because the store ids were appended after owned ids that were
                    // already in order.
                    matchingSubcategory.ItemsIds.Sort();
                }
                else
                {
                    var entryData = new List<int>();
                    var data = consumablesPerSubcategory[subcategory];
                    for (var i = 0; i < data.Count; i++)
                    {
                        var wod = data[i];
                        entryData.Add(wod.Id);
                    }

                    entryData.Sort();

                    // A sub-category with stock but nothing owned gets a store-screen entry with
                    // no last-used callback.
                    result.Add(new ConsumablesSubcategoryEntryParameters().Set(
                        Model.CategoryId,
                        subcategory,
                        entryData,
                        true,
                        storeId));
                }
            }
        }

        private void OnPlayerInventoryUpdatedEvent(PlayerInventoryUpdatedEvent eventData)
        {
            // Rebuilds from the current inventory and pushes only the new entry parameters into
            // the spawned list.
            SubcategoryList.Parameters.EntriesParameters = GetItemsList(Model.ConsumableStoreId)
                .ConvertAll(item => (object)item);
            SubcategoryList.As<EntryList>().UpdateData(SubcategoryList.Parameters);
        }

        private void OnServerAllianceStoreUpdatedEvent(ServerAllianceStoreUpdatedEvent eventData)
        {
            SubcategoryList.Parameters.EntriesParameters = GetItemsList(Model.ConsumableStoreId)
                .ConvertAll(item => (object)item);
            SubcategoryList.As<EntryList>().UpdateData(SubcategoryList.Parameters);
        }

        private void OnLastConsumableUsed(int consumableId)
        {
            // The id is added once, and later rebuilds keep showing it even if the inventory drops
            // it.
            _forceDisplayConsumables.AddDistinct(consumableId);
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<PlayerInventoryUpdatedEvent>(OnPlayerInventoryUpdatedEvent)
                .Add<ServerAllianceStoreUpdatedEvent>(OnServerAllianceStoreUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Removes every listener registered on this widget, including both added in
            // AddListeners.
            this.Listeners()
                .RemoveAll();
        }

        public override void Dispose()
        {
            // Empties the shared base list before the base disposal runs.
            UsedConsumablesSubcategories.Clear();

            base.Dispose();
        }
    }
}
