/*
 * Shows a screen for spending resource packs toward a cost, with a progression bar of the resource
 * held against Model.Cost. InitializeData fetches the systems, decides once whether bought packs
 * are used automatically, and spawns the bar only after the base screen is ready; OnInitialized
 * then fills and titles the bar. UpdateProgression previews the resource the chosen number of
 * packs would add as the bar's secondary fill, and _secondaryValue keeps that preview so stats
 * updates can redraw it. If auto-use was set at start, a stats update that brings the held amount
 * up to the cost closes the screen.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.UseScreens
{
    public sealed class ConsumableUsePackScreen : ConsumableUseScreen<ConsumableUsePackScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ConsumableUseProgressionBar))]
        private SlotContent UseProgression;

        private ConsumablesSystem _consumablesSystem;
        private MillenniumStatsSystem _statsSystem;
        private InventorySystem _inventorySystem;

        /// <summary>
        /// A value of -1 means no bought consumable is pending; OnPlayerInventoryUpdatedEvent
        /// checks for it and puts it back to -1.
        /// </summary>
        private int _consumableBoughtQuantity;
        /// <summary>
        /// Last preview amount from UpdateProgression; it is reapplied after each stats refresh and
        /// zeroed when the selection is cleared.
        /// </summary>
        private float _secondaryValue;
        private int _consumableBoughtId = -1;
        private bool _automaticallyUseConsumablesBought;

        protected override IPromise InitializeData()
        {
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _inventorySystem = Systems.Get<InventorySystem>();

            // This is fixed once, at start: it is true only when less than the cost is held (300
            // held against 500 gives true, 500 gives false), and later stats changes do not
            // recompute it.
            _automaticallyUseConsumablesBought = _statsSystem.GetPossesedResourceQuantity(Model.ResourcePossessedId) <
                                                 Model.Cost;

            var useProgressionParameters =
                new ConsumableUseProgressionBarParameters()
                    .Set(ProgressionActionClicked, Model.Cost);

            // The bar is spawned only after the base data resolves, so OnInitialized can rely on
            // UseProgression being present.
            return base.InitializeData()
                .Then(() => SpawnContentInLayout(UseProgression, useProgressionParameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Filling needs the spawned bar, which is why this runs here and not in
            // InitializeData.
            RefreshProgression();

            string resourceName = _statsSystem.GetPossesedResourceName(Model.ResourcePossessedId);

            UseProgression.As<ConsumableUseProgressionBar>().SetTitle(resourceName);
        }

        protected override void UpdateMaximumUse()
        {
            // With no selected entry, the input keeps its previous maximum.
            if (_selectedConsumableEntry != null)
            {
                var maximumUsablePack = _consumablesSystem.GetMaximumUsablePack(
                    _selectedConsumableEntry.Model.ConsumableId,
                    Model.Cost,
                    Model.ResourcePossessedId);

                int maximumBuyableSliderValue = _selectedConsumableEntryIsFromInventory
                    ? _inventorySystem.GetConsumableCountById(
                        _selectedConsumableEntry.Model.ConsumableId)
                    : _consumablesSystem.GetMaximumBuyableSliderValue(_selectedConsumableEntry.Model.ConsumableId);

                // The cap is the smaller of the packs the cost allows and the packs the chosen
                // source offers; 3 usable packs with 5 in inventory cap the input at 3.
                int maximumUse = Mathf.Min(maximumUsablePack, maximumBuyableSliderValue);

                UseInput.As<ConsumableUseInput>().SetMaximum(maximumUse);
            }
        }

        protected override void RefreshProgression()
        {
            base.RefreshProgression();
            // The primary fill must be set before any secondary fill, because the bar adds the
            // secondary amount onto the stored primary fraction.
            long current = _statsSystem.GetPossesedResourceQuantity(Model.ResourcePossessedId);

            UseProgression.As<ConsumableUseProgressionBar>().SetPrimaryProgressbarValue(current);
        }

        private void ProgressionActionClicked() { }

        protected override List<int> GetConsumables(ConsumablesSystem.ConsumableSource canBeBought)
        {
            return _consumablesSystem.GetPacks(Model.ResourcePossessedId, canBeBought);
        }

        protected override void UseConsumable(int consumableId, int amount, bool isFromInventory)
        {
            if (isFromInventory)
            {
                _consumablesSystem.UseConsumableFromInventory(consumableId, amount);
            }
            else
            {
                _consumablesSystem.BuyAndUseConsumable(consumableId, amount, true);
            }
        }

        protected override void UpdateProgression(int consumableId, int quantity)
        {
            // The preview is the resource per pack times the amount: 100 per pack times 3 packs
            // gives 300, stacked on the current fill.
            long updateValue =
                _consumablesSystem.GetPackResourceQuantity(consumableId) * quantity;

            UseProgression.As<ConsumableUseProgressionBar>().SetSecondaryProgressbarValue(updateValue);

            _secondaryValue = updateValue;
        }

        private void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
        {
            RefreshProgression();

            // RefreshProgression resets the primary fill, so the stored preview is reapplied to
            // keep it stacked on the new primary value.
            UseProgression.As<ConsumableUseProgressionBar>().SetSecondaryProgressbarValue(_secondaryValue);

            // The screen closes only in the auto-use case, once the held amount reaches the cost;
            // 520 held against a cost of 500 closes it.
            if (_statsSystem.GetPossesedResourceQuantity(Model.ResourcePossessedId) >= Model.Cost &&
                _automaticallyUseConsumablesBought)
            {
                Close();
            }
        }

        protected override void OnPlayerInventoryUpdatedEvent(PlayerInventoryUpdatedEvent eventData)
        {
            var currentInventoryCount =
                _inventorySystem.GetConsumableCountById(_consumableBoughtId, 0);

            // Activation is sent only when a bought id is pending, the inventory count for that id
            // equals the bought quantity, and auto-use was set at start; the id is reset before
            // the base handler runs and the quantity after it.
            if (_consumableBoughtId != -1 &&
                currentInventoryCount == _consumableBoughtQuantity &&
                _automaticallyUseConsumablesBought)
            {
                EventsManager.SendEvent(new ActivateConsumablesEvent().Set(
                    new Dictionary<int, int> { { _consumableBoughtId, _consumableBoughtQuantity } }
                ));
            }

            _consumableBoughtId = -1;

            base.OnPlayerInventoryUpdatedEvent(eventData);

            _consumableBoughtQuantity = 0;
        }

        protected override void UpdateConsumableSelection(ConsumableEntry consumableEntry)
        {
            base.UpdateConsumableSelection(consumableEntry);

            // With no selection, the preview fill and _secondaryValue are cleared.
            if (consumableEntry == null)
            {
                _secondaryValue = 0;
                UseProgression.As<ConsumableUseProgressionBar>().SetSecondaryProgressbarValue(0);
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            // This is paired with the removal in RemoveListeners, so the handler is detached along
            // with the base listeners.
            EventsManager.AddListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            EventsManager.RemoveListener<StatsUpdatedEvent>(OnStatsUpdatedEvent);
        }
    }

    public class ConsumableUsePackScreenParameters : ScreenParameters
    {
        public int ResourcePossessedId { get; private set; }
        public long Cost { get; private set; }

        /// <summary>
        /// Returns the same instance so creation and assignment chain in one expression.
        /// </summary>
        public ConsumableUsePackScreenParameters Set(int resourcePossessedId, long cost)
        {
            ResourcePossessedId = resourcePossessedId;
            Cost = cost;

            return this;
        }
    }
}
