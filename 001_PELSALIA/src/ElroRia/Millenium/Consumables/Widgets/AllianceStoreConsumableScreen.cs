/*
 * Runs the alliance shop screen, which toggles between two store ids: the alliance store and the
 * alliance catalog. The header is spawned with the current store id and a switch callback.
 * Pressing switch flips the id, then rebuilds the header, the category list, the selection, the
 * item list and the title in that order. In the store view, the item list merges catalog
 * consumables with owned inventory consumables of the selected category. A click either toggles a
 * wish-list vote or opens the use-in-store widget. Server store updates refresh the list and any
 * open use widget.
 */
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Consumables.Widgets.AllianceConsumables;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.UI.Widgets.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public sealed class AllianceStoreConsumableScreen : ConsumableScreen
    {
        [SlotConstrain(typeof(AllianceConsumablesHeader))]
        [SerializeField]
        private SlotContent AllianceStoreHeader;
        [SerializeField]
        private LocalizationKey _storeTitleLocKey;
        [SerializeField]
        private LocalizationKey _catalogTitleLocKey;

        protected override IPromise InitializeData()
        {

            // The screen always opens on the store view. The id is set before the base
            // initialization so that it runs with a store id already chosen.
            CurrentStoreId = ConsumableSystem.AllianceStoreId;
            return base.InitializeData();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            RefreshTitle(CurrentStoreId == ConsumableSystem.AllianceCatalogId
                ? _catalogTitleLocKey
                : _storeTitleLocKey);
        }

        protected override IPromise<Widget> SpawnHeader()
        {
            // The header uses the store id as its ItemId to choose its texts and currency. It gets
            // the switch handler as its action.
            return SpawnContentInLayout(AllianceStoreHeader, new ItemAndActionParameters(CurrentStoreId, OnSwitchToStoreAction));
        }

        private void OnSwitchToStoreAction(int notUsed)
        {
            // Any id other than the store id flips to the store. Otherwise the view flips to the
            // catalog.
            CurrentStoreId = CurrentStoreId == ConsumableSystem.AllianceStoreId
                ? ConsumableSystem.AllianceCatalogId
                : ConsumableSystem.AllianceStoreId;

            AllianceStoreHeader.As<AllianceConsumablesHeader>().ApplyParameters(new ItemAndActionParameters(CurrentStoreId, OnSwitchToStoreAction));

            // Categories are rebuilt for the new store id before the selection is validated
            // against them.
            GetCategoriesParameters(out ConsumablesCategoryList.Parameters.EntriesParameters, out ConsumablesCategoryList.Parameters.EntriesIds);

            // Keeps the current category if the new store has it, otherwise falls back to the
            // first one. For example, with selected 5 and new ids [2, 7], the selection becomes 2.
            // The category list must be non-empty for this fallback.
            SelectedCategoryId = ConsumablesCategoryList.Parameters.EntriesIds.Contains(SelectedCategoryId)
                ? SelectedCategoryId
                : ConsumablesCategoryList.Parameters.EntriesIds[0];

            ConsumablesCategoryList.As<EntryList>().UpdateData(ConsumablesCategoryList.Parameters);
            // Select takes a list index, so the category id is converted through IndexOf.
            ConsumablesCategoryList.As<EntryList>().Select(ConsumablesCategoryList.Parameters.EntriesIds.IndexOf(SelectedCategoryId));
            RefreshList();
            RefreshTitle(CurrentStoreId == ConsumableSystem.AllianceCatalogId 
                ? _catalogTitleLocKey 
                : _storeTitleLocKey);
        }

        protected override void OnConsumableClicked(ConsumableEntry consumableEntry)
        {
            var consumableId = consumableEntry.Model.ConsumableId;
            var allianceSystem = Systems.Get<AllianceSystem>();
            // GetConsumableActionType yields AllianceVote only in the catalog when the player
            // cannot purchase. In that case a click adds or removes a wish-list vote instead of
            // opening the use widget.
            if (GetConsumableActionType(consumableId) == ConsumableEntry.ActionType.AllianceVote &&
                !allianceSystem.AllianceRightsRankHandler.CanPurchaseFromCatalog())
            {
                var hasVoted = Systems.Get<InventorySystem>().HasVoted(consumableId);
                if (hasVoted)
                {
                    // Voting is a toggle: an existing vote is removed, and an absent one is added.
                    EventsManager.SendEvent(new RemoveItemFromAllianceWishListEvent().Set(allianceSystem.PlayerAlliance.AllianceId, consumableId));
                }
                else
                {
                    EventsManager.SendEvent(new AddItemToAllianceWishListEvent().Set(allianceSystem.PlayerAlliance.AllianceId, consumableId));
                }
            }
            else
            {
                SHowUseInStoreWidget(consumableId);
            }
        }

        protected override bool IsConsumableShowedInCurrentStore(int consumableId, bool checkInventoryAmount)
        {
            // Every consumable counts as shown in this screen, whatever its inventory amount.
            return true;
        }

        protected override ConsumableEntry.ActionType GetConsumableActionType(int consumableId)
        {
            // The store view always buys. Only the catalog can switch the action to a vote,
            // depending on rank rights.
            var actionType = ConsumableEntry.ActionType.Buy;
            if (CurrentStoreId == ConsumableSystem.AllianceCatalogId)
            {
                actionType = Systems.Get<AllianceSystem>().AllianceRightsRankHandler.CanPurchaseFromCatalog()
                    ? ConsumableEntry.ActionType.Buy
                    : ConsumableEntry.ActionType.AllianceVote;
            }
            return actionType;
        }

        protected override void GetParameters(out List<object> itemParameters, out List<int> itemIds)
        {
            itemParameters = new List<object>();
            itemIds = new List<int>();

            //Because of "references" we basically copy the list now and add/remove items from it
            var categoryConsumables = ConsumableSystem.GetStoreConsumablesPerCategory(SelectedCategoryId, CurrentStoreId);
            // A new dictionary holding copied lists, so that adding owned items below leaves the
            // system's own per-category lists unchanged.
            var subCategoryConsumables = new Dictionary<int, List<ConsumableWod>>();
            if (categoryConsumables != null)
            {
                foreach (var subcategoryId in categoryConsumables.Keys)
                {
                    subCategoryConsumables.Add(subcategoryId, new List<ConsumableWod>(categoryConsumables[subcategoryId]));

                }
            }

            //For Alliance Store we also need to add the consumables that are not in the catalog
            if (CurrentStoreId == ConsumableSystem.AllianceStoreId)
            {
                // Owned consumables are merged in only for the store view. The catalog view lists
                // catalog entries alone.
                var inventoryIdList = Systems.Get<InventorySystem>().GetInventoryConsumables(CurrentStoreId);

                for (int i = 0; i < inventoryIdList.Count; i++)
                {
                    var consumableWod = ConsumableSystem.GetConsumableByWod(inventoryIdList[i]);
                    // Owned items outside the selected category are skipped.
                    if (consumableWod.CategoryWodId != SelectedCategoryId)
                    {
                        continue;
                    }

                    var amount = Systems.Get<InventorySystem>().GetConsumableCountById(consumableWod.Id, CurrentStoreId);

                    // Only items with a positive count are added. A zero count leaves the catalog
                    // entries as they are.
                    if (amount > 0)
                    {
                        // An owned item can bring in a subcategory that has no catalog entries, so
                        // the list is created on demand.
                        if (!subCategoryConsumables.ContainsKey(consumableWod.SubCategoryWodId))
                        {
                            subCategoryConsumables.Add(consumableWod.SubCategoryWodId, new List<ConsumableWod>());
                        }

                        //Make sure there is no duplicates since we loop through categorized consumables (the ones from catalog) and then add all owned consumables
                        if (!subCategoryConsumables[consumableWod.SubCategoryWodId].Contains(consumableWod))
                        {
                            subCategoryConsumables[consumableWod.SubCategoryWodId].Add(consumableWod);
                        }
                    }
                }
            }


            //Now that we've build the dictionary with the relevant sub categories and relevant consumables, loop through it
            foreach (var subCategoryId in subCategoryConsumables.Keys)
            {
                // itemIds holds subcategory ids, kept parallel to itemParameters. Both follow the
                // dictionary's enumeration order.
                itemIds.Add(subCategoryId);

                var subcategoryParameters = GetSubcategoryParameters(subCategoryId, subCategoryConsumables[subCategoryId], false);

                // Items inside each subcategory are sorted before being added. The order of the
                // subcategories themselves is not changed.
                SortConsumableParameters(ref subcategoryParameters.ItemsListIds, ref subcategoryParameters.ItemsList);
                itemParameters.Add(subcategoryParameters);
            }
        }

        #region Event Listeners

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners().Add<AllianceStoreUpdatedEvent>(OnServerAllianceStoreUpdatedEvent);
        }
        private void OnServerAllianceStoreUpdatedEvent(AllianceStoreUpdatedEvent eventData)
        {
            RefreshOnUpdate();
        }
        private void RefreshOnUpdate()
        {
            RefreshList();
            // The list is always refreshed. The use widget is refreshed only if it is open.
            if (_isUseOpen)
            {
                if (CurrentStoreId == ConsumableSystem.AllianceStoreId)
                {
                    // In the store view, the use widget stays open only while the player still
                    // owns at least one of the item. Otherwise it is closed through the
                    // background-click path. In the catalog view it is refreshed regardless of
                    // inventory.
                    if (Systems.Get<InventorySystem>().GetConsumableCountById(_useParameters.ConsumableId, CurrentStoreId) > 0)
                    {
                        RefreshUseInStoreWidget();
                    }
                    else
                    {
                        OnBackgroundClicked();
                    }
                }
                else
                {
                    RefreshUseInStoreWidget();
                }
            }
        }

        #endregion
    }
}
