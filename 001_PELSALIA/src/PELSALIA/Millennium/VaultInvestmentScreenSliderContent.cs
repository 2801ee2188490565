/*
 * Lets the player choose a credit amount to invest in a vault option. InitializeData reads the
 * option's minimum and maximum from VaultSystem and spawns the slider, a progress bar, a credits
 * label and a shop button. OnInitialized then looks up the concrete widgets and runs the value
 * handler once with the minimum. Each slider change is capped at the hard currency balance,
 * updates the remaining-credits label and bar, and is passed on to Model.OnValueChanged.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System;

namespace PELSALIA.Millennium
{
    public class VaultInvestmentScreenSliderContent : Widget<VaultInvestmentScreenSliderContentParameters>
    {
        [SerializeField]
        private AssetReference _hCShopScreen;

        [SerializeField]
        private LabelSlotContentBehaviour _currentCredits;

        [SerializeField]
        private DefaultButtonSlotContentBehaviour _moreCreditsButton;

        [SerializeField, SlotConstrain(typeof(SliderWithInputField))]
        protected SliderSlotContent Slider;

        [SerializeField, SlotConstrain(typeof(ProgressBar))]
        protected SlotContent CreditsLeftIndicator;

        private ResourceModel _hardcurrency;

        private ProgressBar _porgressbar;
        /// <summary>
        /// Stays 0 when no level option is found, so the slider then starts at 0 and 0 is what gets
        /// reported.
        /// </summary>
        private int _minInvestment;

        private SliderWithInputFieldPlusMinus _slider;

        protected override IPromise InitializeData()
        {
            _moreCreditsButton.SlotParameters.Action = OnGetMoreButton;

            MillenniumStatsSystem stats = Systems.Get<MillenniumStatsSystem>();
            VaultSystem vaultSystem = Systems.Get<VaultSystem>();

            _hardcurrency = stats.HardCurrency;

            Slider.Parameters.ValueChangedAction = OnValueChangedAction;
            Slider.Parameters.OnEndEdit = OnEndEdit;

            VaultLevelOption level = vaultSystem.GetCurrentLevelOption(Model.InvestmentOption);

            if (level != null)
            {
                Slider.Parameters.MaxValue = level.MaxInvestment;
                // The chained assignment keeps the minimum for OnInitialized, which replays it
                // through OnValueChangedAction.
                Slider.Parameters.MinValue = _minInvestment = level.MinInvestment;
            }

            Slider.Parameters.CurrentValue = _minInvestment;

            // The four children spawn in parallel. The concrete bar and slider are looked up only
            // later, in OnInitialized.
            return Promise.All
            (
                SpawnContentInLayout(Slider, Slider.Parameters),
                SpawnContentInLayout(CreditsLeftIndicator),
                SpawnContentInLayout(_currentCredits.GetSlotContent(), _currentCredits.LabelParameters),
                SpawnContentInLayout(_moreCreditsButton.GetSlotContent(), _moreCreditsButton.SlotParameters)
            );
        }

        public override void OnInitialized()
        {
            _porgressbar = CreditsLeftIndicator.As<ProgressBar>();
            _slider = Slider.As<SliderWithInputFieldPlusMinus>();

            if (_porgressbar != null)
            {
                _porgressbar.SetLocalizedLeftText(string.Empty);
                _porgressbar.SetLocalizedRightText(string.Empty);
                _porgressbar.SetPrimaryFillValue(1);
            }

            // Syncs the label, the bar and the model callback with the starting amount before the
            // player touches the slider.
            OnValueChangedAction(_minInvestment);

            base.OnInitialized();
        }

        private void UpdateremaningCreditsLabel(double remaningCredits)
        {
            LabelWidget currentCredits = _currentCredits.As<LabelWidget>();

            if (currentCredits)
            {
                currentCredits.SetText(_currentCredits.LabelParameters.LocId.Text(remaningCredits));
            }
        }

        /// <summary>
        /// Example: with a balance of 500, a value of 200 leaves 300 and a fill of 0.6. A value of
        /// 700 is capped to 500, which leaves 0 and an empty bar.
        /// </summary>
        private void OnValueChangedAction(float value)
        {
            value = ClampSliderValue(value);

            double remaningCredits = _hardcurrency.CurrentValue - value;
            UpdateremaningCreditsLabel(remaningCredits);

            // Fill Note: if max is 0, keep the bar empty and dont divide through 0
            if (_porgressbar != null && _hardcurrency.CurrentValue > 0)
            {
                _porgressbar.SetPrimaryFillValue((float)remaningCredits / (float)_hardcurrency.CurrentValue);
            }

            if (Model.OnValueChanged != null)
            {
                Model.OnValueChanged(value);
            }
        }

        /// <summary>
        /// The capped result is thrown away here; the call matters only because it writes the
        /// capped value back to the slider.
        /// </summary>
        private void OnEndEdit(float value)
        {
            ClampSliderValue(value);
        }

        /// <summary>
        /// Caps only the upper side, at the current balance, and writes the cap back into the
        /// slider. When the slider was not resolved, the value passes through unchanged.
        /// </summary>
        private float ClampSliderValue(float value)
        {
            if (_slider != null)
            {
                if (value > _hardcurrency.CurrentValue)
                {
                    return _slider.CurrentValue = (float)_hardcurrency.CurrentValue;
                }
            }

            return value;
        }

        private void OnGetMoreButton()
        {
            // Sends the shop click tracking event with the vault as its source, then opens the
            // screen referenced by _hCShopScreen.
            EventsManager.SendEvent(new ShopClickTrackingEvent(ShopClickSource.Vault));

            EventsManager.SendEvent(new OpenScreenWithTabs().Set(_hCShopScreen.AssetName));
        }
    }

    /// <summary>
    /// Parameters for the slider content. OnValueChanged is optional and receives the amount after
    /// capping.
    /// </summary>
    public class VaultInvestmentScreenSliderContentParameters : WidgetParameters
    {
        public InvestmentOption InvestmentOption;
        public Action<float> OnValueChanged;
    }
}
