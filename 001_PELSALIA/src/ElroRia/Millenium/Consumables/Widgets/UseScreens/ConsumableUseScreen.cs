/*
 * Base screen for picking and applying time-skip consumables, with subclasses supplying the actual
 * effect. The list has an inventory section and a store section. The inventory section holds
 * reward-only consumables the player owns; the store section holds every purchasable one. Clicking
 * an entry selects it and moves a highlight frame onto it. It then either shows the quantity input
 * or, for single-use consumables, opens the slider dialog. Confirmed quantities go to
 * UseConsumable and quantity changes go to UpdateProgression, both empty hooks here. A periodic
 * handler recomputes the input's maximum unless paused by PauseTaskWidgetUpdateEvent, and
 * inventory updates rebuild the list and reselect the same consumable.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Consumables.Widgets.Dialogs;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Consumables.Events;
using PELSALIA.Millennium.UI.Widgets.Shared;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Consumables.Widgets.UseScreens
{
    public abstract class ConsumableUseScreen<T> : ScreenWidget<T> where T : ScreenParameters, new()
    {
        [SerializeField] [SlotConstrainAttribute(typeof(ScreenTitleBar))] protected StringSlotContent TitleBar;
        [SerializeField] [SlotConstrainAttribute(typeof(ConsumableUseInput))] protected ConsumableUseInputSlotContent UseInput;
        [SerializeField] [SlotConstrainAttribute(typeof(ImageWidget))] protected ImageSlotContent ConsumableSelection;
        [SerializeField] [SlotConstrainAttribute(typeof(ExpandingButton))] protected ExpandingButtonSlotContent BackgroundButton;
        [SerializeField] [SlotConstrainAttribute(typeof(EntryList))] protected EntryListWithGridEntrySlotContent Consumables;
        [SerializeField] private LocalizationKey _storeTitleLocKey;
        [SerializeField] private LocalizationKey _inventoryTitleLocKey;
        
        protected ConsumableEntry _selectedConsumableEntry;
        /// <summary>
        /// Decides whether the input maximum comes from the owned count or the buyable slider
        /// value, and is passed on to UseConsumable.
        /// </summary>
        protected bool _selectedConsumableEntryIsFromInventory;
        
        private UpdateHandler _updateHandler;
        private const float UPDATE_FREQUENCY = 2f;
        /// <summary>
        /// Set by PauseTaskWidgetUpdateEvent; while true, RefreshProgression skips
        /// UpdateMaximumUse, including the call made after inventory updates.
        /// </summary>
        protected bool _pauseUpdates = false;

        [SerializeField] protected AssetReference _consumableSliderDialog;
        
        /// <summary>
        /// How far the selection frame reaches past the entry on each side; 4 gives offsetMin
        /// (-4,-4) and offsetMax (4,4).
        /// </summary>
        [SerializeField] private float _selectionWidth = 4;

        protected override void Awake()
        {
            base.Awake();
            // Created once in Awake, then started in AddListeners and stopped in RemoveListeners.
            _updateHandler = this.CreateUpdateHandler(RefreshProgression, UPDATE_FREQUENCY);
        }
        
        protected override void AddListeners()
        {
            base.AddListeners();
            _updateHandler.StartUpdate();
            this.Listeners()
                .Add<PlayerInventoryUpdatedEvent>(OnPlayerInventoryUpdatedEvent)
                .Add<PauseTaskWidgetUpdateEvent>(OnPauseTaskWidgetUpdateEvent);
        }
        
        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            _updateHandler.StopUpdate();
            // RemoveAll also drops the DialogClosed listener if a single-use dialog is still open.
            this.Listeners().RemoveAll();
        }
        
        protected override IPromise InitializeData()
        {
            // Clears any earlier selection so the screen starts with nothing selected.
            _selectedConsumableEntry = null;
            UseInput.Parameters.ConsumablesUsed = ConsumablesUsed;
            UseInput.Parameters.QuantityChanged = QuantityChanged;
            List<int> timeReductionId = GetConsumables(ConsumablesSystem.ConsumableSource.CanBePurchasedByPlayer);
            // Defaults to the first purchasable time-skip consumable, or -1 when there is none.
            UseInput.Parameters.ConsumableId = timeReductionId.Count > 0 ? timeReductionId[0] : -1;
            UseInput.Parameters.InputChanged = UpdateMaximumUse;
            BackgroundButton.Parameters.Action = OnBackgroundClicked;
            Consumables.Parameters.EntriesParameters = GetConsumablesParameters();
            // Sequence spawns each slot only after the previous promise resolves, starting with
            // the base data.
            return Promise.Sequence(
                ()=> base.InitializeData(),
                () => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                () => SpawnContentInLayout(UseInput, UseInput.Parameters),
                () => SpawnContentInLayout(BackgroundButton, BackgroundButton.Parameters),
                () => SpawnContentInLayout(ConsumableSelection, ConsumableSelection.Parameters),
                () => SpawnContentInLayout(Consumables, Consumables.Parameters));
        }
        
        private List<object> GetConsumablesParameters()
        {
            List<object> parameters = new List<object>();
            
            List<object> inventoryParameters = GetInventoryEntryParameters();
            
            // Empty sections are left out. Inventory always comes before store, so when the player
            // owns none, the store section alone is at index 0.
            if (inventoryParameters != null && inventoryParameters.Count > 0)
            {
                parameters.Add(new ItemsWithSectionTitleListEntryParameters()
                    {
                        ItemsList = inventoryParameters,
                        SectionTitleId = _inventoryTitleLocKey.Text(),
                        EntryPrefab = Consumables.Parameters.GridEntryPrefab,
                    }
                );
            }
            
            List<object> storeParameters = GetStoreEntryParameters();

            if (storeParameters != null && storeParameters.Count > 0)
            {
                parameters.Add(new ItemsWithSectionTitleListEntryParameters()
                    {
                        ItemsList = storeParameters,
                        SectionTitleId = _storeTitleLocKey.Text(),
                        EntryPrefab = Consumables.Parameters.GridEntryPrefab,
                    }
                );
            }
            
            
            return parameters;
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();
            ConsumableSelection.As<ImageWidget>().SetType(Image.Type.Sliced);
            // Hides the input, sends the no-consumable event and hides the frame before the frame
            // is explicitly deactivated.
            UnselectConsumable();
            RectTransform consumableSelectionRectTransform = ConsumableSelection.As<ImageWidget>().GetComponent<RectTransform>();
            consumableSelectionRectTransform.gameObject.SetActive(false);
        }
        
        public override void Dispose()
        {
            // Resets the frame offsets and closes the slider dialog in case it is still open.
            DisposeSelection();
            EventsManager.SendEvent(new CloseDialog().Set(_consumableSliderDialog.AssetName));
            base.Dispose();
        }
        
        private void DisposeSelection()
        {
            RectTransform consumableSelectionRectTransform = ConsumableSelection.As<ImageWidget>().GetComponent<RectTransform>();
            consumableSelectionRectTransform.offsetMin = Vector2.zero;
            consumableSelectionRectTransform.offsetMax = Vector2.zero;
        }

        protected virtual void RefreshProgression()
        {
            if (!_pauseUpdates)
            {
                UpdateMaximumUse();
            }
        }

        protected virtual void UpdateMaximumUse()
        {
            ConsumableUseInput widget = UseInput.As<ConsumableUseInput>();
            // Unity's bool conversion is false when the widget is missing or destroyed.
            if (widget)
            {
                // With nothing selected the maximum is 0.
                int consumableAmount = 0;
                if (_selectedConsumableEntry != null)
                {
                    if (_selectedConsumableEntryIsFromInventory)
                    {
                        InventorySystem inventorySystem = Systems.Get<InventorySystem>();
                        consumableAmount = inventorySystem.GetConsumableCountById(_selectedConsumableEntry.Model.ConsumableId);
                    }
                    else
                    {
                        ConsumablesSystem slumsConsumableSystem = Systems.Get<ConsumablesSystem>();
                        consumableAmount = slumsConsumableSystem.GetMaximumBuyableSliderValue(_selectedConsumableEntry.Model.ConsumableId);
                    }
                }
                UseInput.As<ConsumableUseInput>().SetMaximum(consumableAmount);
            }
        }

        protected virtual List<int> GetConsumables(ConsumablesSystem.ConsumableSource canBeBought)
        {
            ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
            return consumablesSystem.GetConsumablesByType(ConsumableType.TimeSkip, canBeBought);
        }
        
        protected virtual void UpdateProgression(int consumableId, int quantity)
        {
            // Override on children classes
        }

        protected virtual void UseConsumable(int consumableId, int amount, bool isFromInventory)
        {
            // Override on children classes
        }

        private List<object> GetInventoryEntryParameters()
        {
            // Only reward-only consumables with a count above 0 get an inventory entry, each with
            // the Use action.
            List<int> timeReductionId = GetConsumables(ConsumablesSystem.ConsumableSource.OnlyAvailableThroughRewards);
            List<object> availableInventoryEntryParameters = new List<object>();
            InventorySystem inventorySystem = Systems.Get<InventorySystem>();
            for (int i = 0; i < timeReductionId.Count; i++)
            {
                if (inventorySystem.GetConsumableCountById(timeReductionId[i]) > 0)
                {
                    availableInventoryEntryParameters.Add(new ConsumableEntryParameters()
                        .Set(timeReductionId[i], ConsumableEntry.ActionType.Use, Systems.Get<ConsumablesSystem>().PlayerStoreId, false, 0d, -1)
                        .SetAction(ConsumableClickedFromInventory));
                }
            }
            
            return availableInventoryEntryParameters;
        }
        
        private List<object> GetStoreEntryParameters()
        {
            // Every purchasable consumable gets a BuyAndUse entry, whatever the player owns.
            List<int> timeReductionId = GetConsumables(ConsumablesSystem.ConsumableSource.CanBePurchasedByPlayer);
            List<object> storeEntryParameters = new List<object>();
            for (int i = 0; i < timeReductionId.Count; i++)
            {
                storeEntryParameters.Add(new ConsumableEntryParameters()
                    .Set(timeReductionId[i], ConsumableEntry.ActionType.BuyAndUse, Systems.Get<ConsumablesSystem>().PlayerStoreId, false, 0d, -1)
                    .SetAction(ConsumableClickedFromStore));
            }
            
            return storeEntryParameters;
        }

        protected void ConsumableClicked(ConsumableEntry consumableEntry, bool fromInventory)
        {
            // The source is recorded before the comparison, so even a repeat click updates it.
            _selectedConsumableEntryIsFromInventory = fromInventory;
            // Clicking a new entry selects it, and clicking the selected entry again unselects it.
            // Passing null with something selected clears the selection, and passing null with
            // nothing selected changes nothing here.
            if (_selectedConsumableEntry != consumableEntry)
            {
                _selectedConsumableEntry = consumableEntry;
                if(consumableEntry != null)
                    UseInput.As<ConsumableUseInput>().SetConsumable(consumableEntry.Model.ConsumableId, fromInventory);
                UpdateConsumableSelection(consumableEntry);
            }
            else if (consumableEntry != null)
            {
                UnselectConsumable();
            }
        }

        private void OnBackgroundClicked()
        {
            UnselectConsumable();
        }
        
        protected virtual void UnselectConsumable()
        {
            // ConsumableClicked(null) alone does nothing when nothing is selected; the explicit
            // UpdateConsumableSelection(null) still hides the input and frame and sends the
            // no-consumable event.
            ConsumableClicked(null, false);
            UpdateConsumableSelection(null);
        }
        
        private void ConsumableClickedFromInventory(ConsumableEntry consumableEntry)
        {
            ConsumableClicked(consumableEntry, true);
        }
        
        private void ConsumableClickedFromStore(ConsumableEntry consumableEntry)
        {
            ConsumableClicked(consumableEntry, false);
        }

        protected virtual void UpdateConsumableSelection(ConsumableEntry consumableEntry)
        {
            ConsumableUseInput consumableUseInput = UseInput.As<ConsumableUseInput>();
            if (consumableEntry != null && consumableUseInput != null)
            {
                // Single-use consumables skip the quantity input and open the dialog with quantity
                // 1. The DialogClosed listener is added first so the selection clears when the
                // dialog closes. The callback captures the consumable id rather than reading the
                // current selection.
                if(Systems.Get<ConsumablesSystem>().IsSingleUse(consumableEntry.Model.ConsumableId))
                {
                    UseInput.As<ConsumableUseInput>().Hide();
                    ConsumableEntry.ActionType actionType = _selectedConsumableEntryIsFromInventory ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.BuyAndUse;
                    this.Listeners().Add<DialogClosed>(OnDialogClosed);
                    ConsumableUseDialogParameters parameters = new ConsumableUseDialogParameters().Set(quantity => ConsumablesUsed(quantity, consumableEntry.Model.ConsumableId),
                        actionType, consumableEntry.Model.ConsumableId, consumableEntry.Model.ConsumableStoreId, null, 1);
                    ShowConsumableDialog(parameters);
                }
                else
                {
                    UseInput.As<ConsumableUseInput>().Show();
                }
                
                // Sent for both single-use and multi-use selections.
                EventsManager.SendEvent(new OnConsumableUseSelected().Set(consumableEntry.GetWodId(), consumableEntry.CurrentAction));
            }
            else if (consumableUseInput != null)
            {
                UseInput.As<ConsumableUseInput>().Hide();
                EventsManager.SendEvent(new OnConsumableUseSelected().SetNoConsumable());
            }
            
            ImageWidget widget = ConsumableSelection.As<ImageWidget>();
            if (widget)
            {
                RectTransform consumableSelectionRectTransform = widget.GetComponent<RectTransform>();
                consumableSelectionRectTransform.gameObject.SetActive(consumableEntry != null);
                
                if (consumableEntry != null)
                {
                    RectTransform consumableEntryRectTransform = consumableEntry.GetComponent<RectTransform>();
                    // The frame is reparented onto the entry and moved to last sibling so it draws
                    // over the entry. Its size and position are zeroed, and the offsets then
                    // stretch it _selectionWidth past each edge.
                    consumableSelectionRectTransform.SetParentAndResetScale(consumableEntryRectTransform);
                    consumableSelectionRectTransform.SetAsLastSibling();
                    consumableSelectionRectTransform.sizeDelta = Vector2.zero;
                    consumableSelectionRectTransform.anchoredPosition = Vector2.zero;
                    consumableSelectionRectTransform.offsetMin = Vector2.one * _selectionWidth * -1f;
                    consumableSelectionRectTransform.offsetMax = Vector2.one * _selectionWidth;
                }
            }
        }
        
        protected virtual void ShowConsumableDialog(ConsumableUseDialogParameters parameters)
        {
            EventsManager.SendEvent(new OpenDialog().Set(_consumableSliderDialog.AssetName, parameters));
        }

        private void OnDialogClosed(DialogClosed eventData)
        {
            // Other dialogs are ignored, and the listener is removed on the first matching close.
            if (eventData.Dialog.Id == _consumableSliderDialog.AssetName)
            {
                this.Listeners().Remove<DialogClosed>(OnDialogClosed);
                UnselectConsumable();
            }
        }

        private void ConsumablesUsed(int quantity)
        {
            // Used by the quantity input and reads the current selection, so it needs an entry to
            // be selected.
            ConsumablesUsed(quantity, _selectedConsumableEntry.Model.ConsumableId);   
        }
        
        private void ConsumablesUsed(int quantity, int consumableId)
        {
            UseInput.As<ConsumableUseInput>().Hide();
            // The use runs before unselecting, so the inventory flag still describes the selected
            // entry.
            UseConsumable(consumableId, quantity, _selectedConsumableEntryIsFromInventory);
            UnselectConsumable();
        }

        private void QuantityChanged(int quantity)
        {
            if (_selectedConsumableEntry != null)
            {
                UpdateProgression(_selectedConsumableEntry.Model.ConsumableId, quantity);
            }
        }
        
        protected virtual void OnPlayerInventoryUpdatedEvent(PlayerInventoryUpdatedEvent eventData)
        {
            // The list is rebuilt, so the old entry widget may be replaced; the code below looks
            // the selection up again by consumable id.
            Consumables.Parameters.EntriesParameters = GetConsumablesParameters();
            Consumables.As<EntryList>().UpdateData(Consumables.Parameters);
            RefreshProgression();
            
            if (_selectedConsumableEntry != null && _selectedConsumableEntryIsFromInventory)
            {
                int oldConsumableId = _selectedConsumableEntry.Model.ConsumableId;
                List<object> newParameters = GetInventoryEntryParameters();
                int newConsumableEntryIndex = -1;
                for (int i = 0; i < newParameters.Count; i++)
                {
                    object parameter = newParameters[i];
                    // Searches only the inventory parameters, because only an inventory selection
                    // can lose its entry when counts change.
                    if (parameter is ConsumableEntryParameters && ((ConsumableEntryParameters)parameter).ConsumableId == oldConsumableId)
                    {
                        newConsumableEntryIndex = i;
                        break;
                    }
                }
                
                if (newConsumableEntryIndex != -1)
                {
                    // When the consumable is still owned, the inventory section exists and is
                    // first, so the grid at index 0 holds it at the same index as in
                    // newParameters.
                    EntryGrid entryGrid =  (EntryGrid) Consumables.As<EntryList>().GetEntryWidget(0);
                    Widget entryWidget = entryGrid.GetEntryWidget(newConsumableEntryIndex);
                    ConsumableClicked(entryWidget as ConsumableEntry, true);
                }
                else
                {
                    // The consumable is no longer owned, so the selection is cleared.
                    ConsumableClicked(null, false);
                }
            }
        }
        
        private void OnPauseTaskWidgetUpdateEvent(PauseTaskWidgetUpdateEvent eventData)
        {
            // Also applies to the RefreshProgression call made after inventory updates.
            _pauseUpdates = eventData.Pause;
        }
    }
}
