/*
 * Shows the player store's consumables in two views, the store and the player's inventory,
 * switched by a toggle button that relabels itself, reloads the list and retitles the screen.
 * Every entry's visibility and action (buy, use or take to shop) depends on the current view, the
 * player store's catalogue and the inventory count. The list is built per subcategory: the player
 * store's subcategories first, each joined by held items from the other stores, then subcategories
 * found only in those other stores. Inventory updates refresh the list and either refresh or close
 * an open use widget.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium.UI;
using PELSALIA.Millennium.UI.Widgets.Shared;
using ElroRia.Millenium;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.UI.Widgets.Banners;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;


namespace ElroRia.Millenium.Consumables.Widgets
{
    /// <summary>
    /// Screen parameters naming the category, subcategory and store to open; -1 in the category or
    /// subcategory means none was chosen.
    /// </summary>
    public class ConsumablesScreenParamters : ScreenWithTabsParameters
    {
        public ConsumablesScreenParamters()
        {
            ConsumableCategoryId = -1;
            ConsumableSubCategoryId = -1;
        }

        public int ConsumableCategoryId { get; private set; }
        public int ConsumableSubCategoryId { get; private set; }
        public int ConsumableStoreId { get; private set; }
        /// <summary>
        /// Sets only the store id and returns the same object, so it can be chained with the
        /// category Set.
        /// </summary>
        public ConsumablesScreenParamters Set(int consumableStoreId)
        {
            ConsumableStoreId = consumableStoreId;
            return this;
        }

        public ConsumablesScreenParamters Set(int consumableCategoryId, int consumableSubCategoryId)
        {
            ConsumableCategoryId = consumableCategoryId;
            ConsumableSubCategoryId = consumableSubCategoryId;
            return this;
        }
    }

    /// <summary>
    /// Player store screen on top of ConsumableScreen, which calls the overrides below to fill and
    /// refresh its list.
    /// </summary>
    public sealed class PlayerStoreConsumableScreen : ConsumableScreen
    {
        [SerializeField][SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent ShowShopItemsButton;
        [SerializeField][SlotConstrain(typeof(ElroRia.Millenium.UI.Widgets.Banners.Banner))] private BannerSlotContent PlayerStoreHeader;
        [SerializeField] private LocalizationKey _showStoreItemsLocKey;
        [SerializeField] private LocalizationKey _showInventorytemsLocKey;
        [SerializeField] private LocalizationKey _storeTitleLocKey;
        [SerializeField] private LocalizationKey _inventoryTitleLocKey;
        /// <summary>
        /// True for the store view, false for the inventory view.
        /// </summary>
        private bool _isStoreOpened = true;

        public PlayerStoreConsumableScreen() { }

        protected override IPromise InitializeData()
        {
            // Each opening starts in the store view, whatever view was open when the screen last
            // closed.
            _isStoreOpened = true;
            CurrentStoreId = ConsumableSystem.PlayerStoreId;
            // The button names the view it switches to: in the store view it shows the inventory
            // label.
            ShowShopItemsButton.Parameters.LocId = _isStoreOpened ? _showInventorytemsLocKey : _showStoreItemsLocKey;
            ShowShopItemsButton.Parameters.Action = OnShowShopItemsButtonClicked;
            // With no category chosen (-1), the screen opens on the resources category with no
            // subcategory.
            if (Model.ConsumableCategoryId == -1)
            {
                Model.Set(ConsumableSystem.ResourcesCategory, -1);
            }
            return Promise.All(base.InitializeData(), SpawnContentInLayout(ShowShopItemsButton, ShowShopItemsButton.Parameters));
        }

        protected override IPromise<Widget> SpawnHeader()
        {
            return SpawnContentInLayout(PlayerStoreHeader, PlayerStoreHeader.Parameters);
        }

        private void OnShowShopItemsButtonClicked()
        {
            // Toggling changes the button label, the list and the title together, so all three
            // always show the same view.
            _isStoreOpened = !_isStoreOpened;
            ShowShopItemsButton.As<DefaultButtonWidget>().SetText(_isStoreOpened ? _showInventorytemsLocKey : _showStoreItemsLocKey);
            RefreshList();
            RefreshTitle(_isStoreOpened ? _storeTitleLocKey : _inventoryTitleLocKey);
        }


        public override void OnInitialized()
        {
            base.OnInitialized();
            RefreshTitle(_isStoreOpened ? _storeTitleLocKey : _inventoryTitleLocKey);
        }

        protected override bool IsConsumableShowedInCurrentStore(int consumableId, bool checkInventoryAmount)
        {
            // With checkInventoryAmount, only a held consumable counts (count above 0); without
            // it, every consumable shows in the store view and only held ones in the inventory
            // view.
            bool isPresent = true;
            if (checkInventoryAmount)
            {
                isPresent = Systems.Get<InventorySystem>().GetConsumableCountById(consumableId) > 0;
            }
            else
            {
                isPresent = _isStoreOpened || Systems.Get<InventorySystem>().GetConsumableCountById(consumableId) > 0;
            }
            return isPresent;
        }

        /// <summary>
        /// Store view: Buy when the player store sells it, else Use when it is usable from
        /// inventory and at least one is held, else TakeToShop. Inventory view skips the Buy case.
        /// </summary>
        protected override ConsumableEntry.ActionType GetConsumableActionType(int consumableId)
        {
            ConsumableEntry.ActionType actionType;
            ConsumablesSystem consumableSystem = Systems.Get<ConsumablesSystem>();
            InventorySystem inventorySystem = Systems.Get<InventorySystem>();
            bool hasInInventory = consumableSystem.GetUsableInInventory(consumableId) && inventorySystem.GetConsumableCountById(consumableId) > 0;
            if (_isStoreOpened)
            {
                actionType = consumableSystem.CanBuyConsumableFromPlayerStore(consumableId) ? ConsumableEntry.ActionType.Buy : (hasInInventory ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.TakeToShop);
            }
            else
            {
                actionType = hasInInventory ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.TakeToShop;
            }
            return actionType;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<PlayerInventoryUpdatedEvent>(OnInventoryUpdated);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll drops every listener registered on this widget, including the inventory
            // listener added above.
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Example: a consumable the player store does not sell is open in the use widget and the
        /// last one is used; its count drops to 0, so it is no longer shown and the widget closes
        /// through OnBackgroundClicked.
        /// </summary>
        private void OnInventoryUpdated(PlayerInventoryUpdatedEvent eventData)
        {
            RefreshList();
            if (_isUseOpen)
            {
                // A consumable the player store sells stays available in the store view even when
                // none are held; one it does not sell needs a held count above 0.
                bool checkInventory = !ConsumableSystem.CanBuyConsumableFromPlayerStore(_useParameters.ConsumableId);
                bool stillAvailable = IsConsumableShowedInCurrentStore(_useParameters.ConsumableId, checkInventory);
                if (stillAvailable)
                {
                    RefreshUseInStoreWidget();
                }
                else
                {
                    OnBackgroundClicked();
                }
            }
        }

        protected override void OnConsumableClicked(ConsumableEntry consumableEntry)
        {
            SHowUseInStoreWidget(consumableEntry.Model.ConsumableId);
        }

        protected override void SetUseVisibility(bool isVisible)
        {
            base.SetUseVisibility(isVisible);
            // The view toggle is hidden while the use widget shows and comes back when it hides.
            ShowShopItemsButton.As<Widget>().Visible = !isVisible;
        }

        /// <summary>
        /// Builds the list's sections in two passes; itemIds collects the subcategory ids already
        /// listed, parallel to itemParameters.
        /// </summary>
        protected override void GetParameters(out List<object> itemParameters, out List<int> itemIds)
        {
            itemParameters = new List<object>();
            itemIds = new List<int>();
            Dictionary<int, List<ConsumableWod>> currentStoreConsumables = ConsumableSystem.GetStoreConsumablesPerCategory(SelectedCategoryId, CurrentStoreId);
            //obtaining consumables from the non-player stores
            List<Dictionary<int, List<ConsumableWod>>> consumablesByCategoryFromNonPlayerStore = GetConsumablesByCategoryFromNonPlayerStore();
            //need to get all the subcategories in this way, otherwise the order in which we read them is not consistent.
            foreach (int subCategoryId in currentStoreConsumables.Keys)
            {
                ItemsWithSectionTitleListEntryParameters parameters = GetSubcategoryParameters(subCategoryId, currentStoreConsumables[subCategoryId], false);
                //and also from the subcategories from non player stores we want to list those which we have in our inventory
                for (int parameterIndex = 0; parameterIndex < consumablesByCategoryFromNonPlayerStore.Count; parameterIndex++)
                {
                    // A source dictionary may be null or lack this subcategory; both are skipped.
                    if (consumablesByCategoryFromNonPlayerStore[parameterIndex] != null && consumablesByCategoryFromNonPlayerStore[parameterIndex].ContainsKey(subCategoryId))
                    {
                        AddConsumableToParameters(consumablesByCategoryFromNonPlayerStore[parameterIndex][subCategoryId], ref parameters.ItemsListIds, ref parameters.ItemsList, true);
                    }
                }
                // The section counts as buyable when the player store lists at least one
                // consumable in this subcategory, even if none of them passed the filters above.
                bool itemsCanBeBought = currentStoreConsumables[subCategoryId].Count > 0;
                AddToParams(subCategoryId, parameters, itemsCanBeBought, ref itemParameters, ref itemIds);
                SortConsumableParameters(ref parameters.ItemsListIds, ref parameters.ItemsList);
            }
            //and if there are items in the inventory which are not included in the store it's time to add them at the end of the list
            for (int parameterIndex = 0; parameterIndex < consumablesByCategoryFromNonPlayerStore.Count; parameterIndex++)
            {
                // Second pass: subcategories that only the other sources have go after all of the
                // player store's sections.
                if (consumablesByCategoryFromNonPlayerStore[parameterIndex] != null)
                {
                    foreach (int subCategoryId in consumablesByCategoryFromNonPlayerStore[parameterIndex].Keys)
                    {
                        // A subcategory already listed, by the first pass or an earlier source, is
                        // skipped, so for a subcategory in several sources only the first one that
                        // gets listed supplies its items.
                        if (!itemIds.Contains(subCategoryId))
                        {
                            ItemsWithSectionTitleListEntryParameters parameters = GetSubcategoryParameters(subCategoryId, consumablesByCategoryFromNonPlayerStore[parameterIndex][subCategoryId], true);
                            SortConsumableParameters(ref parameters.ItemsListIds, ref parameters.ItemsList);
                            // Passed as not buyable, so such a section appears only when it holds
                            // at least one item.
                            AddToParams(subCategoryId, parameters, false, ref itemParameters, ref itemIds);
                        }
                    }
                }
            }
        }

        private List<Dictionary<int, List<ConsumableWod>>> GetConsumablesByCategoryFromNonPlayerStore()
        {
            // Three sources, in this order: store id -1, the alliance store and the alliance
            // catalogue; the order decides which source supplies a subcategory in the second pass
            // of GetParameters.
            List<Dictionary<int, List<ConsumableWod>>> consumablesByCategory = new List<Dictionary<int, List<ConsumableWod>>>() {
                    ConsumableSystem.GetStoreConsumablesPerCategory(SelectedCategoryId, -1),
                    ConsumableSystem.GetStoreConsumablesPerCategory(SelectedCategoryId, ConsumableSystem.AllianceStoreId),
                    ConsumableSystem.GetStoreConsumablesPerCategory(SelectedCategoryId, ConsumableSystem.AllianceCatalogId)
                };
            return consumablesByCategory;
        }

        /// <summary>
        /// A section is listed when it has items, or, in the inventory view only, when the player
        /// store has consumables in that subcategory. Example: in the store view an empty section
        /// is never listed; in the inventory view an empty but buyable one is.
        /// </summary>
        private void AddToParams(int subcategory, ItemsWithSectionTitleListEntryParameters parameters, bool itemsCanBeBought, ref List<object> itemParameters, ref List<int> itemIds)
        {
            //visible subcategories : those for which there are some items in the inventory or some of the store categories are not empty
            if (parameters.ItemsList.Count > 0 || (!_isStoreOpened && itemsCanBeBought))
            {
                itemIds.Add(subcategory);
                itemParameters.Add(parameters);
            }
        }
    }
}
