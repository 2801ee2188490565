/*
 * Shows one sub-category as a name and a grid of consumable entries, one per id in the model. For
 * each id it picks the action the entry offers: Buy, Info, Use or TakeToShop. The choice depends
 * on whether the screen is a store, which store it is, the player's alliance purchase right and
 * the owned count. ApplyParameters reuses the spawned widgets and pushes new grid data instead of
 * respawning them, and it relies on the consumables system cached by InitializeData.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
    using System.Collections.Generic;
    using PELSALIA.Millennium;
    using ElroRia.Millenium.Alliance;
    using ElroRia.Moonshots.Millenium.Consumables;
    using ElroRia.Moonshots.Millenium.Inventory;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ConsumablesSubcategoryEntry : ListEntry<ConsumablesSubcategoryEntryParameters>, IEntryListEntry
    {
        [SerializeField, SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent Name;

        [SerializeField, SlotConstrain(typeof(EntryGrid))]
        protected EntryGridSlotContent ItemsGrid;

        /// <summary>
        /// Set in InitializeData. ApplyParameters and InitializeItemGridParameters read it, so
        /// InitializeData has to have run first.
        /// </summary>
        private ConsumablesSystem _consumableSystem;

        protected override IPromise InitializeData()
        {
            _consumableSystem = Systems.Get<ConsumablesSystem>();
            // The entry's ItemId is its sub-category id, so the title shows that sub-category's
            // name.
            Name.Parameters.Text = _consumableSystem.GetCategoryName(Model.ItemId);
            ItemsGrid.Parameters.EntriesParameters = InitializeItemGridParameters();
            // Grid ids are the consumable ids, in the same order as ItemsIds.
            ItemsGrid.Parameters.EntriesIds = ItemsGrid.Parameters.EntriesParameters.ConvertAll(item =>
                ((ConsumableEntryParameters)item).ConsumableId);

            return Promise.All
            (
                SpawnContentInLayout(Name, Name.Parameters),
                SpawnContentInLayout(ItemsGrid, ItemsGrid.Parameters)
            );
        }

        public override void ApplyParameters(ConsumablesSubcategoryEntryParameters parameters)
        {
            base.ApplyParameters(parameters);

            // ItemId is copied onto Model before the grid and the name are rebuilt, since both of
            // them read it.
            Model.ItemId = parameters.ItemId;
            ItemsGrid.Parameters.EntriesParameters = InitializeItemGridParameters();
            ItemsGrid.Parameters.EntriesIds = ItemsGrid.Parameters.EntriesParameters.ConvertAll(item =>
                ((ConsumableEntryParameters)item).ConsumableId);
            Name.As<SectionTitle>().Text = _consumableSystem.GetCategoryName(Model.ItemId);
            // Updates the spawned grid in place with the new parameters.
            GetEntryList().UpdateData(ItemsGrid.Parameters);
        }

        protected List<object> InitializeItemGridParameters()
        {
            var result = new List<object>();
            var inventory = Systems.Get<InventorySystem>();

            // A null id list gives an empty grid instead of an error.
            if (Model.ItemsIds != null)
            {
                for (var i = 0; i < Model.ItemsIds.Count; i++)
                {
                    ConsumableEntry.ActionType type;
                    // On a store screen, the alliance catalog without the purchase right gives
                    // Info, and every other case gives Buy.
                    if (Model.IsStoreScreen)
                    {
                        type = Model.ConsumableStoreId == _consumableSystem.AllianceCatalogId
                        && !Systems.Get<AllianceSystem>()
                        .AllianceRightsRankHandler.CanPurchaseFromCatalog()
                            ? ConsumableEntry.ActionType.Info
                            : ConsumableEntry.ActionType.Buy;
                    }
                    else if (inventory.GetConsumableCountById(Model.ItemsIds[i], Model.ConsumableStoreId) == 0
                    || Model.ConsumableStoreId == _consumableSystem.AllianceStoreId)
                    {
                        // On the inventory screen, a count of 0 or the alliance store gives Buy;
                        // for example, an alliance store item owned three times still shows Buy.
                        type = ConsumableEntry.ActionType.Buy;
                    }
                    else
                    {
                        var usableInInventory = _consumableSystem.GetUsableInInventory(Model.ItemsIds[i]);
                        // Owned items are used if usable from inventory, otherwise taken to the shop.
                        type = usableInInventory
                            ? ConsumableEntry.ActionType.Use
                            : ConsumableEntry.ActionType.TakeToShop;
                    }

                    // Each entry gets its consumable id, the chosen action and the store id.
                    result.Add(new ConsumableEntryParameters().Set(
                        Model.ItemsIds[i],
                        type,
                        Model.ConsumableStoreId));
                }
            }

            return result;
        }

        public Widget GetEntryList()
        {
            // Returns the grid widget that ApplyParameters updates.
            return ItemsGrid.As<EntryGrid>();
        }
    }
}
