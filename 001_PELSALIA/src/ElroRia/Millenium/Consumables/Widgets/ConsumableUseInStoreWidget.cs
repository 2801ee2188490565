/*
 * Lets the player buy a consumable from a store or use copies held in inventory, switching between
 * a buy view and a use view held in _isInBuyAction. InitializeData wires the slider and button
 * callbacks and spawns every slot. ApplyParameters stores the model, sets the warning and
 * description text and calls HandleVisuals, which recomputes what is visible, the slider range and
 * the price. The toggle buttons flip the view and redraw through HandleVisuals, slider moves
 * reprice through RefreshBuyActionButton, and the buy and use buttons read the slider's value as
 * the amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using PELSALIA.Millennium.UI;
using ElroRia.Millenium.Alliance.Metadata;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.GameResources;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using PELSALIA.MoonshotsShared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Consumables.Widgets
{
    [RequireComponent(typeof(ElroRia.Moonshots.Shared.EventHandler))]
    public sealed class ConsumableUseInStoreWidget : Widget<ConsumableUseInStoreWidgetParameters>
    {
        [SerializeField][SlotConstrain(typeof(SliderWithInputField))] private SliderSlotContent UseSlider;
        [SerializeField][SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent UseNowAction;
        [SerializeField][SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent ToUseNowAction;
        [SerializeField][SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent BuyAction;
        [SerializeField][SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent ToBuyAction;
        [SerializeField][SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent BuyInShopAction;
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent UseDescription;
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent UseWarningDescription;

        [SerializeField] private AssetReference _shopScreen;
        [SerializeField] private WodIdAsset _randomTeleportWodId;
        [SerializeField] private ScriptableString _section;

        private ConsumablesSystem _consumableSystem;
        private InventorySystem _inventorySystem;
        /// <summary>
        /// True shows the buy view and false the use view; OnToBuyAction and OnToUseAction flip it,
        /// and HandleVisuals, RefreshBuyActionButton and CurrentAction all read it.
        /// </summary>
        private bool _isInBuyAction = true;
        [SerializeField] private RectTransformPositionTweener _slideDown;

        public ConsumableUseInStoreWidget() { }

        public void Hide()
        {
            _slideDown.ResumeBackward();
        }

        public void Show()
        {
            _slideDown.ResumeForward();
        }

        protected override IPromise InitializeData()
        {
            _consumableSystem = Systems.Get<ConsumablesSystem>();
            _inventorySystem = Systems.Get<InventorySystem>();
            UseSlider.Parameters.ValueChangedAction = OnSliderValueChanged;
            // The slider starts pinned to the range 1..1 until HandleVisuals sets the real bounds.
            UseSlider.Parameters.CurrentValue = UseSlider.Parameters.MaxValue = UseSlider.Parameters.MinValue = 1;
            ToUseNowAction.Parameters.Action = OnToUseAction;
            ToBuyAction.Parameters.Action = OnToBuyAction;
            UseNowAction.Parameters.Action = OnUseNowAction;
            BuyAction.Parameters.Action = OnBuyAction;
            BuyInShopAction.Parameters.Action = OnBuyInShopAction;
            // The returned promise settles only when all eight slot contents have been spawned.
            return Promise.All(
                  SpawnContentInLayout(UseSlider, UseSlider.Parameters),
                  SpawnContentInLayout(UseNowAction, UseNowAction.Parameters),
                  SpawnContentInLayout(ToUseNowAction, ToUseNowAction.Parameters),
                  SpawnContentInLayout(BuyAction, BuyAction.Parameters),
                  SpawnContentInLayout(ToBuyAction, ToBuyAction.Parameters),
                  SpawnContentInLayout(UseDescription, UseDescription.Parameters),
                  SpawnContentInLayout(BuyInShopAction, BuyInShopAction.Parameters),
                  SpawnContentInLayout(UseWarningDescription, UseWarningDescription.Parameters));
        }

        private void OnBuyInShopAction()
        {
            EventsManager.SendEvent(new OpenScreen().Set(_shopScreen.AssetName));
        }

        private void OnBuyAction()
        {
            // Purchases from the player store go through the currency system's hard-currency check
            // with OnVerifyBuy passed as its callback, while any other store sends the purchase
            // event straight away.
            if (Model.ConsumableStoreId == _consumableSystem.PlayerStoreId)
            {
                Systems.Get<CurrencySystem>().TryHardCurrencyAction(Model.ConsumableId, ActiveAmount, OnVerifyBuy, HardCurrencyActionType.BuyConsumable);
            }
            else
            {
                OnVerifyBuy();
            }
        }

        private void OnVerifyBuy()
        {
            // The amount is read from the slider when the event is sent, not when the button was
            // pressed.
            EventsManager.SendEvent(new PurchaseConsumablesEvent().Set(Model.ConsumableId, ActiveAmount, Model.ConsumableStoreId));
        }

        private void OnUseNowAction()
        {
            _consumableSystem.UseConsumableFromInventory(Model.ConsumableId, ActiveAmount);
            // The button stays disabled until HandleVisuals runs again, because HandleVisuals sets
            // Interactable to match Visible.
            UseNowAction.As<DefaultButtonWidget>().Interactable = false;
        }

        /// <summary>
        /// The slider's float value is truncated to an int, so 3.0 becomes 3.
        /// </summary>
        private int ActiveAmount { get { return (int)UseSlider.As<SliderWithInputField>().CurrentValue; } }

        private void OnToBuyAction()
        {
            _isInBuyAction = true;
            HandleVisuals();
        }

        private void OnToUseAction()
        {
            _isInBuyAction = false;
            HandleVisuals();
        }

        private void OnSliderValueChanged(float newValue)
        {
            // Moving the slider only reprices the buy button; visibility is left as HandleVisuals
            // last set it.
            RefreshBuyActionButton((int)newValue);
        }

        public override void ApplyParameters(ConsumableUseInStoreWidgetParameters parameters)
        {
            base.ApplyParameters(parameters);
            _isInBuyAction = _inventorySystem.GetConsumableCountById(Model.ConsumableId) == 0 || !(Model.ConsumableStoreId == _consumableSystem.PlayerStoreId);
            Model = parameters;
            LocalizationKey locWarningKeyId = _consumableSystem.GetHandler(Model.ConsumableId).GetUseFromStoreWarningLocId();
            // A null warning key clears the label, so the warning shown for an earlier consumable
            // does not stay on screen.
            if (locWarningKeyId != null)
            {
                UseWarningDescription.As<LabelWidget>().SetText(locWarningKeyId);
            }
            else
            {
                UseWarningDescription.As<LabelWidget>().SetText(string.Empty);
            }
            UseDescription.As<LabelWidget>().SetText(_consumableSystem.GetLocalizedDescription(Model.ConsumableId, _section.Data));
            HandleVisuals();
        }

        private void HandleVisuals()
        {
            // The switch to the use view is shown only in the buy view at the player store, and it
            // can be pressed only while at least one copy is held.
            _layoutInstance.GetSlot(ToUseNowAction.SlotId).gameObject.SetActive(_isInBuyAction && Model.ConsumableStoreId == _consumableSystem.PlayerStoreId);
            ToUseNowAction.As<DefaultButtonWidget>().Interactable = _isInBuyAction && _inventorySystem.GetConsumableCountById(Model.ConsumableId) > 0;
            ConsumableWod consumable = _consumableSystem.GetConsumableByWod(Model.ConsumableId);
            // Checks whether the consumable lists the current store among its ConsumableStores;
            // this decides between buying in place and redirecting to the shop screen.
            bool storeContainsConsumable = consumable.ConsumableStores.Find((ConsumableStoreWod temp) => { return temp.TargetStoreWodId == Model.ConsumableStoreId; }) != null;
            ToBuyAction.As<Widget>().Visible = !_isInBuyAction && storeContainsConsumable;
            BuyInShopAction.As<Widget>().Visible = !_isInBuyAction && !storeContainsConsumable;
            _layoutInstance.GetSlot(ToBuyAction.SlotId).gameObject.SetActive(!_isInBuyAction);
            // Use is offered only in the use view when CurrentAction is Use, and the consumable
            // matching _randomTeleportWodId also needs world map access.
            UseNowAction.As<Widget>().Visible = !_isInBuyAction && CurrentAction == ConsumableEntry.ActionType.Use
                                            && (_randomTeleportWodId.Id != Model.ConsumableId || Systems.Get<WorldMapSystem>().IsPlayerAbleToAccessWorldmap);
            UseNowAction.As<DefaultButtonWidget>().Interactable = UseNowAction.As<Widget>().Visible;
            BuyAction.As<Widget>().Visible = _isInBuyAction && storeContainsConsumable;
            UseWarningDescription.As<Widget>().Visible = !_consumableSystem.GetUsableInInventory(Model.ConsumableId) && !_isInBuyAction;
            // The currency icon arrives asynchronously and is applied through SetCurrencyIcon once
            // the sprite promise resolves.
            AssetProvider.GetSprite(_consumableSystem.GetCurrencyIcon(Model.ConsumableId, Model.ConsumableStoreId)).Then(SetCurrencyIcon);
            // The slider is shown for a Buy action, or for Use when the consumable is multi-usable
            // and at least one copy is held.
            bool showSlider = (CurrentAction == ConsumableEntry.ActionType.Use && _consumableSystem.IsMultiUsable(Model.ConsumableId)
                                && _inventorySystem.GetConsumableCountById(Model.ConsumableId) > 0) || CurrentAction == ConsumableEntry.ActionType.Buy;
            UseSlider.As<Widget>().Visible = showSlider;
            if (showSlider)
            {
                // The upper bound is the held count for Use, and otherwise the system's buyable
                // maximum for this store.
                int maxValue = CurrentAction == ConsumableEntry.ActionType.Use ? _inventorySystem.GetConsumableCountById(Model.ConsumableId)
                                                                                : _consumableSystem.GetMaximumBuyableSliderValue(Model.ConsumableId, Model.ConsumableStoreId);
                // The minimum is Mathf.Min(maxValue, 1), so a maximum of 0 gives the range 0..0
                // and a maximum of 5 gives 1..5.
                UseSlider.As<SliderWithInputField>().SetMinValue(Mathf.Min(maxValue, 1));
                UseSlider.As<SliderWithInputField>().MaximumValue = maxValue;
            }
            // The amount resets to 1, or to 0 when the maximum is 0, on every redraw, so switching
            // views drops any amount already chosen.
            UseSlider.As<SliderWithInputField>().CurrentValue = Mathf.Min((int)UseSlider.As<SliderWithInputField>().MaximumValue, 1);
            RefreshBuyActionButton((int)UseSlider.As<SliderWithInputField>().CurrentValue);
        }

        private void RefreshBuyActionButton(int amount)
        {
            if (_isInBuyAction)
            {
                IQuantityItemWod consumableCost = _consumableSystem.GetConsumableCosts(Model.ConsumableId, Model.ConsumableStoreId);
                // The total cost is the unit cost times the amount; for example, 25 per item with
                // an amount of 4 gives 100.
                QuantityItemByTypeWod realCost = new QuantityItemByTypeWod(consumableCost.Id, consumableCost.Quantity * amount);
                BuyAction.As<DefaultButtonWidget>().SetInlineText(realCost.Quantity.ToQuantityString());
                // For other stores the button is enabled only when the total is positive and the
                // player can afford it; player-store buys leave the button state unchanged here,
                // because OnBuyAction routes them through the hard-currency check.
                if (Model.ConsumableStoreId != _consumableSystem.PlayerStoreId)
                {
                    BuyAction.As<DefaultButtonWidget>().Interactable = realCost.Quantity > 0 && Systems.Get<MillenniumStatsSystem>().CanAffordResourceCosts(new List<IQuantityItemWod>() { realCost });
                }
            }
        }

        private void SetCurrencyIcon(Sprite icon)
        {
            BuyAction.As<DefaultButtonWidget>().SetInlineIcon(icon);
        }

        /// <summary>
        /// Any store other than the player store always gives Buy. At the player store, the buy
        /// view gives Buy if the consumable can be bought there, else Use if it is usable and held,
        /// else TakeToShop; the use view skips the buyability test. For example, in the buy view, a
        /// consumable that cannot be bought there but is usable with 2 held gives Use.
        /// </summary>
        private ConsumableEntry.ActionType CurrentAction
        {
            get
            {
                if (Model.ConsumableStoreId == _consumableSystem.PlayerStoreId)
                {
                    ConsumableEntry.ActionType actionType;
                    ConsumablesSystem consumableSystem = Systems.Get<ConsumablesSystem>();
                    InventorySystem inventorySystem = Systems.Get<InventorySystem>();
                    // The consumable counts as held only if it is usable from inventory and its
                    // count is above zero.
                    bool hasInInventory = consumableSystem.GetUsableInInventory(Model.ConsumableId) && inventorySystem.GetConsumableCountById(Model.ConsumableId) > 0;
                    if (_isInBuyAction)
                    {
                        actionType = consumableSystem.CanBuyConsumableFromPlayerStore(Model.ConsumableId) ? ConsumableEntry.ActionType.Buy : (hasInInventory ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.TakeToShop);
                    }
                    else
                    {
                        actionType = hasInInventory ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.TakeToShop;
                    }
                    return actionType;
                }
                else
                {
                    return ConsumableEntry.ActionType.Buy;
                }
            }
        }
    }
}
