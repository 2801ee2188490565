/*
 * Shows the balance of the currency that belongs to the current alliance store or catalog, with
 * its icon, name, an info button and a button that switches views. InitializeData fills the slot
 * parameters and spawns the child widgets. ApplyParameters later updates those same widgets in
 * place when the owning screen switches store ids. The store id in Model.ItemId picks both the
 * HeaderParameters entry and the stat that is read. Stats updates and data changes call
 * UpdateCurrency, which rewrites the amount label only when the value has changed.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.AllianceConsumables
{
    public class AllianceConsumablesHeader : Widget<ItemAndActionParameters>
    {
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        protected LabelSlotContent CurrencyAmount;
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        protected LabelSlotContent CurrencyName;
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField]
        protected ImageSlotContent CurrencyIcon;
        [SlotConstrain(typeof(InformationWidget))]
        [SerializeField]
        protected SlotContent InfoButton;
        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField]
        protected DefaultButtonSlotContent SwitchButton;



        /// <summary>
        /// Inspector-configured texts and info content for one store. An entry is matched by
        /// StoreId against the model's item id.
        /// </summary>
        [Serializable]
        protected class HeaderParameters
        {
            public InformationWidgetParameters InformationParameters;
            public WodIdAsset StoreId;
            public LocalizationKey CurrencyLocKey;
            public LocalizationKey SwitchToLocKey;
        }

        [SerializeField]
        private List<HeaderParameters> _headerParameters;

        /// <summary>
        /// Last amount written to the label. UpdateCurrency compares against it to skip redundant
        /// text updates.
        /// </summary>
        private double _currencyAmount;
        private ConsumablesSystem _consumableSystem;

        protected override IPromise InitializeData()
        {
            _consumableSystem = Systems.Get<ConsumablesSystem>();
            // A HeaderParameters entry must exist for every store id the model can carry.
            // List.Find returns null on no match, and the result is used directly below.
            var currentHeader = GetParametersByStore(Model.ItemId);
            CurrencyIcon.Parameters.SpriteId = _consumableSystem.GetCurrencyIcon(Model.ItemId);
            // Seeds _currencyAmount so that the first UpdateCurrency call only touches the label
            // when the value differs from what is spawned here.
            _currencyAmount = GetCurrentCurrencyValue();
            CurrencyAmount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(_currencyAmount);
            CurrencyName.Parameters.LocId = currentHeader.CurrencyLocKey;
            SwitchButton.Parameters.Action = OnSwitchButtonClick;
            SwitchButton.Parameters.LocId = currentHeader.SwitchToLocKey;

            // All five children spawn together. The returned promise settles once every spawn
            // promise does.
            return Promise
                .All(SpawnContentInLayout(CurrencyAmount, CurrencyAmount.Parameters),
                    SpawnContentInLayout(CurrencyName, CurrencyName.Parameters),
                    SpawnContentInLayout(CurrencyIcon, CurrencyIcon.Parameters),
                    SpawnContentInLayout(InfoButton, currentHeader.InformationParameters),
                    SpawnContentInLayout(SwitchButton, SwitchButton.Parameters));
        }

        private void OnSwitchButtonClick()
        {
            // The switch callback takes an int, but the alliance screen's handler ignores it, so 0
            // is passed.
            Model.Action.Invoke(0);
        }

        private HeaderParameters GetParametersByStore(int storeId)
        {
            return _headerParameters.Find(temp => temp.StoreId.Id == storeId);
        }



        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<StatsUpdatedEvent>(OnStatsUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Clears every listener registered through this widget's listener set, not just the
            // stats listener added above.
            this.Listeners().RemoveAll();
        }

        protected override IPromise OnDataChanged()
        {
            UpdateCurrency();

            return base.OnDataChanged();
        }

        private void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
        {
            UpdateCurrency();
        }

        private void UpdateCurrency()
        {
            var amount = GetCurrentCurrencyValue();
            // An exact comparison of the double values. For example, with a stored 120 and a new
            // 120, nothing is written; with a new 125, the label and the stored value both update.
            if (amount.CompareTo(_currencyAmount) != 0)
            {
                CurrencyAmount.As<LabelWidget>().SetTextRaw(Systems.Get<LocalizationSystem>().Number(amount));
                _currencyAmount = amount;
            }
        }

        private double GetCurrentCurrencyValue()
        {
            // The store view shows loyalty points. Any other id, such as the catalog, shows the
            // alliance fund.
            return Model.ItemId == Systems.Get<ConsumablesSystem>().AllianceStoreId 
                ? Systems.Get<MillenniumStatsSystem>().LoyaltyPoints.CurrentValue 
                : Systems.Get<MillenniumStatsSystem>().AllianceFund.CurrentValue;
        }

        /// <summary>
        /// Called by the screen after a store switch to retarget the existing children without
        /// respawning them. Model is replaced first, because every later step reads Model.ItemId.
        /// </summary>
        public override void ApplyParameters(ItemAndActionParameters parameters)
        {
            base.ApplyParameters(parameters);

            Model = parameters;
            CurrencyIcon.As<ImageWidget>().SetSprite(Systems.Get<ConsumablesSystem>().GetCurrencyIcon(Model.ItemId));
            UpdateCurrency();

            var currentHeader = GetParametersByStore(Model.ItemId);
            CurrencyName.As<LabelWidget>().SetText(currentHeader.CurrencyLocKey);
            SwitchButton.As<DefaultButtonWidget>().SetText(currentHeader.SwitchToLocKey);
            InfoButton.As<InformationWidget>().UpdateData(currentHeader.InformationParameters);
        }
    }
}
