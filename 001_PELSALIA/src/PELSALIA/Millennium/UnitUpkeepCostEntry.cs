/*
 * Shows one upkeep tier as a list entry, with one label for the army-size range and one for the
 * cost change. One shared method builds both texts from the model. It runs before the labels are
 * spawned on first setup, and again on each data change, after which the existing labels are
 * updated in place. The localization system is fetched once in Awake, ahead of the base Awake.
 */
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class UnitUpkeepCostEntry : ListEntry<UnitUpkeepCostEntryParameters>
    {
        [SerializeField] [SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _threshold;
        [SerializeField] [SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _costModifier;

        [SerializeField] private LocalizationKey _rangeKey;
        [SerializeField] private LocalizationKey _rangeGreaterThanKey;
        [SerializeField] private LocalizationKey _costModifierFormatKey;

        private MillenniumLocalizationSystem _localizationSystem;
        protected override void Awake()
        {
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            UpdateComponentsParameters();

            return Promise.All(
                SpawnContentInLayout(_threshold, _threshold.Parameters),
                SpawnContentInLayout(_costModifier, _costModifier.Parameters),
                base.InitializeData());
        }

        private void UpdateComponentsParameters()
        {
            // A NextThreshold of long.MaxValue marks the open-ended top tier, which uses the
            // "greater than" key with only the start value. Any other tier passes both its start
            // and end to the range key, for example 10 and 19.
            _threshold.Parameters.Text = (Model.NextThreshold == long.MaxValue) ?
                _localizationSystem.Text(_rangeGreaterThanKey, Model.CurrentThreshold) :
                _localizationSystem.Text(_rangeKey, Model.CurrentThreshold, Model.NextThreshold);

            // The modifier is shown as its change from the base, so 1.25 is passed as 0.25 and 1.0
            // as 0.
            _costModifier.Parameters.Text = _localizationSystem.FormattedNumber(Model.CostModifier - 1, _costModifierFormatKey.Key);
        }

        private void UpdateComponentsData()
        {
            _threshold.As<LabelWidget>().UpdateData(_threshold.Parameters);
            _costModifier.As<LabelWidget>().UpdateData(_costModifier.Parameters);
        }

        /// <summary>
        /// Unlike InitializeData, this updates the labels that were already spawned instead of
        /// spawning new ones.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();

            return base.OnDataChanged();
        }
    }

    public class UnitUpkeepCostEntryParameters : IWidgetModel
    {
        public long CurrentThreshold;
        public long NextThreshold;
        public double CostModifier;
    }
}
