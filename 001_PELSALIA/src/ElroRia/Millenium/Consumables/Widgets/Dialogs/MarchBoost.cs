/*
 * Shows a march's speed as a multiple of its default speed, with an optional boost applied.
 * UpdateBoost runs once the widget is initialized and again on every data change; InitializeData
 * itself does nothing. The march system and localization system are fetched in Awake before
 * base.Awake, so they are ready before either call. The label shows either a max message or the
 * boosted and max ratios. Three fill bars show default, current and boosted speed as fractions of
 * the max speed.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using PELSALIA.Millennium;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
    public class MarchBoost : Widget<MarchBoostParameters>
    {
        [SerializeField]
        protected LocalizationKey MarchBoostValueKey;
        [SerializeField]
        protected LocalizationKey MarchBoostValueRichKey;
        [SerializeField]
        protected LocalizationKey MarchBoostMaxKey;
        [SerializeField]
        protected LocalizationKey MarchBoostFormatKey;

        [SerializeField]
        protected TextMoonshots Text;
        [SerializeField]
        protected Image Background;
        [SerializeField]
        protected Image FillStart;
        [SerializeField]
        protected Image FillBoost;
        [SerializeField]
        protected Image FillSpeedUp;

        [SerializeField] 
        protected ColorReference StartColor;
        [SerializeField] 
        protected ColorReference BoostColor;
        [SerializeField] 
        protected ColorReference SpeedUpColor;
        
        private MarchSystem _marchSystem;
        private MillenniumLocalizationSystem _localizationSystem;

        protected override void Awake()
        {
            _marchSystem = Systems.Get<MarchSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            return Promise.Resolved();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateBoost();
        }
        
        protected override IPromise OnDataChanged()
        {
            UpdateBoost();
            return base.OnDataChanged();
        }

        private void UpdateBoost()
        {
            // Turns the boost fraction into a speed multiplier. For example, a Boost of 0.2 gives
            // 1 / 0.8 = 1.25, and a Boost of 0 gives 1.
            float mult = 1f / (1f - (float)Model.Boost);
            
            March march = _marchSystem.GetMarch(Model.MarchId);
            // With no march or movement data, the method returns before touching anything, so the
            // text and fills keep their previous values.
            if (march == null || march.MovementData == null)
            {
                return;
            }

            float defSpeed = (float)_marchSystem.MarchMovementHelper.GetMarchTilesPerHour(march);
            // Caps the boosted speed at the march's max. For example, 10 tiles per hour × 1.25 =
            // 12.5, which becomes 12 if MaxSpeed is 12.
            float boosted = Math.Min(defSpeed * mult, march.MovementData.MaxSpeed);

            string MarchBoostMax = MarchBoostMaxKey.Text();
            // The rich key is used only when a boost is present. Both arguments are ratios to
            // DefaultSpeed; with a default of 8, a boosted speed of 12 shows as 1.5.
            string MarchBoostValue = _localizationSystem.Text(Model.Boost > 0 ? MarchBoostValueRichKey : MarchBoostValueKey,
                _localizationSystem.FormattedNumber((double)(boosted/ march.MovementData.DefaultSpeed), MarchBoostFormatKey.Key), 
                _localizationSystem.FormattedNumber((double)(march.MovementData.MaxSpeed / march.MovementData.DefaultSpeed), MarchBoostFormatKey.Key));
            // The max state is judged on the unboosted current speed, not on the boosted one.
            bool isMax = (defSpeed >= march.MovementData.MaxSpeed);
            Text.text = isMax ? MarchBoostMax : MarchBoostValue;

            FillStart.fillAmount = march.MovementData.DefaultSpeed/march.MovementData.MaxSpeed;
            FillBoost.fillAmount = defSpeed/march.MovementData.MaxSpeed;
            FillSpeedUp.fillAmount = boosted/march.MovementData.MaxSpeed;
            // At max, the current-speed bar takes the start color instead of the boost color.
            FillBoost.color = isMax ? StartColor.Value : BoostColor.Value;
        }
    }

    public class MarchBoostParameters : WidgetParameters
    {
        public long MarchId { get; private set; }
        public double Boost { get; private set; }
        /// <summary>
        /// Boost defaults to zero, which makes the multiplier 1 and picks the plain value key.
        /// </summary>
        public MarchBoostParameters Set(long marchId, double boost = 0.0f)
        {
            this.MarchId = marchId;
            this.Boost = boost;
            return this;
        }
    }
}
