/*
 * UI entry for one consumable that shows a localized description and a quantity slider, either for
 * using items held or for buying them in the store tab. InitializeData fills the slot parameters
 * and spawns both children. OnDataChanged recomputes the text, slider range and visibility each
 * time the model changes. In the store the slider maximum is how many units the player's cost stat
 * can pay for; elsewhere it is the count held. Slider moves go to the model's callback, and
 * inventory events refresh the maximum while listeners are attached.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Inventory.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public sealed class ConsumableFlowEntry : Widget<ConsumableFlowParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent Description = null;

        [SerializeField]
        [SlotConstrain(typeof(SliderWithInputField))]
        private SliderSlotContent QuantitySliderWithInput = null;

        protected override IPromise InitializeData()
        {
            // The parameters are set before spawning, so the children start with the callback, the
            // range and the start value of 1 already in place.
            QuantitySliderWithInput.Parameters.ValueChangedAction = OnQuantityValueChanged;
            QuantitySliderWithInput.Parameters.MaxValue = GetSliderMaxValue();
            QuantitySliderWithInput.Parameters.CurrentValue = 1;
            UpdateModelParameters();

            // The returned promise settles once both the description and the slider have been
            // spawned.
            return Promise.All(SpawnContentInLayout(Description, Description.Parameters), SpawnContentInLayout(QuantitySliderWithInput, QuantitySliderWithInput.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Outside the store the slider shows only when the item can be used several times and
            // use is available now.
            // In the store it shows only when at least one can be bought.
            QuantitySliderWithInput.As<SliderWithInputField>().Visible = Model.IsStoreTab ? EnoughResources() : Model.IsMultiUse && Model.IsUseAvailable;
        }

        private void OnQuantityValueChanged(float value)
        {
            // Passes the new slider value, together with this entry's item id, to the callback
            // supplied in the parameters.
            Model.OnQuantityValueChanged(value, Model.ItemId);
        }

        private void UpdateModelParameters()
        {
            // -1 is the empty id used by ConsumableFlowSlotContent. With it, or with an id the
            // consumables system returns null for, the description text stays as it was.
            if (Model.ItemId != -1)
            {
                ConsumableWod itemWod = Moonshots.Shared.Systems.Get<ConsumablesSystem>().GetConsumableByWod(Model.ItemId);
                if (itemWod != null)
                {
                    // The item's name is wrapped in the description affix format, and the result
                    // is then passed through localization.
                    Description.Parameters.Text = Moonshots.Shared.Systems.Get<LocalizationSystem>().Text(Moonshots.Shared.Systems.Get<IAffixesHolder>().Affixes.Description.Format(itemWod.Name));
                }
            }
        }

        protected override IPromise OnDataChanged()
        {
            UpdateModelParameters();
            Description.As<LabelWidget>().ApplyParameters(Description.Parameters);

            bool sliderActive = Model.IsMultiUse && Model.IsUseAvailable;
            if (sliderActive || Model.IsStoreTab)
            {
                // Min and start value are 1 when affordable, else 0, and always 1 outside the
                // store. Example: cost 50, stat 120 gives max (int)(120/50) = 2 and value 1; stat
                // 30 gives max 0, value 0 and a hidden slider.
                int value = EnoughResources() ? 1 : 0;
                QuantitySliderWithInput.Parameters.MaxValue = GetSliderMaxValue();
                QuantitySliderWithInput.Parameters.MinValue = value;
                QuantitySliderWithInput.Parameters.CurrentValue = value;

                if (QuantitySliderWithInput.As<SliderWithInputField>() != null)
                {
                    QuantitySliderWithInput.As<SliderWithInputField>().UpdateData(QuantitySliderWithInput.Parameters);
                }
            }
            QuantitySliderWithInput.As<SliderWithInputField>().Visible = Model.IsStoreTab ? EnoughResources() : sliderActive;

            return base.OnDataChanged();
        }

        private void OnPlayerInventoryUpdatedEvent(PlayerInventoryUpdatedEvent eventData)
        {
            // Only the maximum is refreshed; the minimum and current value stay as OnDataChanged
            // last set them.
            if ((Model.IsMultiUse && Model.IsUseAvailable) || Model.IsStoreTab)
            {
                QuantitySliderWithInput.As<SliderWithInputField>().MaximumValue = GetSliderMaxValue();
            }
        }

        /// <summary>
        /// With no item the maximum is 1; in the store it is the affordable count, and otherwise it
        /// is the inventory count.
        /// </summary>
        private float GetSliderMaxValue()
        {
            if (Model.ItemId != -1)
            {
                if (Model.IsStoreTab)
                {
                    return GetMaxPossibleConsumable(Model.ItemId);
                }
                else
                {
                    return GetConsumableCountById(Model.ItemId);
                }
            }

            return 1;
        }

        private static int GetConsumableCountById(int id)
        {
            InventorySystem inventory = Moonshots.Shared.Systems.Get<InventorySystem>();
            return inventory.GetConsumableCountById(id, 0);
        }

        /// <summary>
        /// Divides the player's amount of the cost stat by the per-unit cost and truncates toward
        /// zero, so a partial unit is not counted.
        /// </summary>
        private int GetMaxPossibleConsumable(int id)
        {
            ConsumablesSystem consumablesSystem = Moonshots.Shared.Systems.Get<ConsumablesSystem>();
            IQuantityItemWod costRequired = consumablesSystem.GetConsumableCosts(id, Model.ConsumableStoreId);

            var gemCount = Moonshots.Shared.Systems.Get<StatsSystem>().GetStatById(costRequired.Id);
            double value = gemCount.Value;
            return (int)(value / costRequired.Quantity);
        }

        /// <summary>
        /// Outside the store tab there is no price to check, so this returns true.
        /// </summary>
        private bool EnoughResources()
        {
            if (Model.IsStoreTab)
            {
                ConsumablesSystem consumablesSystem = Moonshots.Shared.Systems.Get<ConsumablesSystem>();
                IQuantityItemWod costRequired = consumablesSystem.GetConsumableCosts(Model.ItemId, Model.ConsumableStoreId);

                var gemCount = Moonshots.Shared.Systems.Get<StatsSystem>().GetStatById(costRequired.Id);
                double value = gemCount.Value;

                return costRequired.Quantity <= value;
            }
            return true;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // Paired with RemoveListeners, so the inventory handler runs only between the two
            // calls.
            EventsManager.AddListener<PlayerInventoryUpdatedEvent>(OnPlayerInventoryUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            EventsManager.RemoveListener<PlayerInventoryUpdatedEvent>(OnPlayerInventoryUpdatedEvent);
        }

        /// <summary>
        /// Writes straight to the slider widget, not to Parameters, so the next OnDataChanged
        /// overwrites it with GetSliderMaxValue.
        /// </summary>
        public void SetSliderMaxValue(int maxValue)
        {
            QuantitySliderWithInput.As<SliderWithInputField>().MaximumValue = maxValue;
        }

        public override void Dispose()
        {
            // Undoes any hiding from OnInitialized or OnDataChanged before the base disposal.
            QuantitySliderWithInput.As<SliderWithInputField>().Visible = true;
            base.Dispose();
        }
    }

    /// <summary>
    /// Model read by ConsumableFlowEntry: the item id, store and use flags, the store id, and
    /// callbacks supplied by the owner.
    /// </summary>
    public sealed class ConsumableFlowParameters : ItemParameters
    {
        public Action<long> BuyAction { get; set; }

        public Action<float, int> OnQuantityValueChanged { get; set; }

        public Action<long, int> UseAction { get; set; }

        public bool IsQuantityAvailable { get; set; }

        public bool IsStoreTab { get; set; }

        public bool IsUseAvailable { get; set; }

        public bool IsMultiUse { get; set; }

        public int ConsumableStoreId { get; set; }

        /// <summary>
        /// Sets every field in one call and returns the same instance, so the call can be chained
        /// after construction.
        /// </summary>
        public ConsumableFlowParameters Set(int itemId, bool isQuantity, bool isStoreTab, bool isUseAvailable, bool isMultiUse, Action<long> buyAction, Action<long, int> useAction, Action<float, int> quantityValueChanged, int consumableStoreId)
        {
            base.Set(itemId);
            this.BuyAction = buyAction;
            this.UseAction = useAction;
            IsQuantityAvailable = isQuantity;
            IsMultiUse = isMultiUse;
            IsStoreTab = isStoreTab;
            IsUseAvailable = isUseAvailable;
            OnQuantityValueChanged = quantityValueChanged;
            ConsumableStoreId = consumableStoreId;
            return this;
        }
    }

    [Serializable]
    public sealed class ConsumableFlowSlotContent : SlotContent
    {
        /// <summary>
        /// Empty default: item id -1, all flags false, no callbacks, store id 0; with this id the
        /// slider maximum is 1 and no description is looked up.
        /// </summary>
        public ConsumableFlowParameters Parameters = new ConsumableFlowParameters().Set(-1, false, false, false, false, null, null, null, 0);
    }
}
