/*
 * Sets up how much of the resource held in _ubModel a delivery march carries, and shows the
 * capacity and the event points that amount earns. InitializeData seeds the setup model with the
 * floored owned amount, hooks the slider and spawns the four point labels one after another before
 * the base initialization. Each refresh builds the delivery capacity from deployment stats and
 * miner synergy. It caps the amount by both capacity and holdings, writes the result back into the
 * model, and updates the progress bar and the points labels. Refreshes come from slider moves,
 * changes to the observed resource and DeploymentInfoUpdatedEvent, which resets the amount to
 * everything owned.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using PELSALIA.Millennium;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class MarchSetupDeliveryHeader : MarchSetupHeader, ElroRia.Moonshots.Shared.IObserver<ResourceModel>
    {
        /// <summary>
        /// Tolerance used when deciding whether to remove the +1 included in the synergy capacity.
        /// </summary>
        private const double SYNERGY_ROUNDING_ERROR = 1;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent PointsBonusTitle;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent PointsTotalTitle;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent PointsBonusText;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent PointsTotalText;
        [SerializeField] private WodIdAsset _convoyLoadCapacity;
        [SerializeField] private LocalizationKey _bonusFormatKey;
        private MillenniumStatsSystem _statsSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        private MtfEventHelper _mtfEventHelper;
        private double _deliveryLoadCapacity = 0;
        private ResourceModel _ubModel;
        /// <summary>
        /// The last computed cap on the amount, compared against the widget's maximum in
        /// UpdateComponentsData.
        /// </summary>
        private long _maxValue = 0;
        /// <summary>
        /// The last value from the slider, compared in UpdateComponentsData to decide whether to
        /// push parameters back to the widget.
        /// </summary>
        private long _currentValue = 0;

        protected override void Awake()
        {
            _mtfEventHelper = Systems.Get<ScheduledEventsSystem>().MtfHelper;
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _ubModel = Systems.Get<MillenniumStatsSystem>().Vip;
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // Starts with all holdings, floored (1234.6 becomes 1234); UpdateComponentsParameters
            // later trims this to capacity.
            Model.MarchSetupModel.Resources[_ubModel.PossessedStat.Id] = (long) Math.Floor(_ubModel.CurrentValue);
            Slider.Parameters.ValueChangedAction = OnQuantitySliderValueChanged;

            // Each step starts after the previous one resolves, so the four labels exist before
            // base.InitializeData runs.
            return Promise.Sequence(
                () => SpawnContentInLayout(PointsBonusTitle, PointsBonusTitle.Parameters),
                ()=> SpawnContentInLayout(PointsTotalTitle, PointsTotalTitle.Parameters),
                ()=> SpawnContentInLayout(PointsBonusText, PointsBonusText.Parameters),
                ()=> SpawnContentInLayout(PointsTotalText, PointsTotalText.Parameters),
                () => base.InitializeData()
            );
        }

        protected override void AddListeners()
        {
            // Deployment updates reset the amount through OnDeploymentInfoUpdatedEvent.
            this.Listeners().Add<DeploymentInfoUpdatedEvent>(OnDeploymentInfoUpdatedEvent);
            _ubModel.AddObserver(this);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            if (_ubModel != null)
            {
                _ubModel.RemoveObserver(this);
            }

            base.RemoveListeners();
        }

        public void OnObservableChanged(ResourceModel resourceModel)
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
        }

        protected void OnQuantitySliderValueChanged(float value)
        {
            // Fractions are dropped before the value is stored and sent.
            _currentValue = (long)Math.Floor(value);
            EventsManager.SendEvent<MarchResourceQuantityChangedEvent>(
                new MarchResourceQuantityChangedEvent().Set(
                    new Com.Elroria.Millennium.Protobuf.Commons.Quantity()
                    {
                        WodId = _ubModel.PossessedStat.Id,
                        Amount = _currentValue
                    }));
            // Recomputes immediately so that the cap, the model and the labels follow the new
            // amount.
            UpdateComponentsParameters();
            UpdateComponentsData();
        }

        protected override void UpdateComponentsParameters()
        {
            DeploymentStatData deploymentStatData = MarchSystem.MarchSetupHelper.GetDeploymentStatData(_convoyLoadCapacity.Id);

            // Capacity depends on whether a commander is assigned. A value of 0 or less (or none
            // before the deployment info has come) falls back to the general stat value.
            double baseLoadCapacity = deploymentStatData == null ? 0 : Model.MarchSetupModel.HeroId != 0 ? deploymentStatData.ValueWithHero : deploymentStatData.ValueWithoutHero;
            // Falls back to the general stat value when the deployment value is 0 or less.
            baseLoadCapacity = baseLoadCapacity > 0 ? baseLoadCapacity : _statsSystem.GetStatById(_convoyLoadCapacity.Id).Value;

            // Synergy depends on the miner class and miner count supplied by the base header.
            double synergy = Systems.Get<MarchSystem>().MarchHelper.GetSynergyDelivering(UnitMinerClass.Id, MinerCount);
            double synergyValue = GetStatValue(UnobtainiumLoadCapacity) * synergy;

            // Example: base 1000, UnobtainiumLoadCapacity stat 200 and synergy 1.5 give 300 + 1000
            // = 1300; since 300 >= 201, the next step makes the capacity 1299. With synergy 1.0,
            // 200 < 201, so the capacity stays 1200.
            _deliveryLoadCapacity = synergyValue + baseLoadCapacity;
            
            //Inverting conversion UnobtainiumLoadCapacity =  minerSlot * (soldierLoadCapacity + heroLoadcapacity) * synergy + 1;
            if (synergyValue >= (GetStatValue(UnobtainiumLoadCapacity) + SYNERGY_ROUNDING_ERROR))
            {
                _deliveryLoadCapacity -= 1; 
            }
            
            //this value goes from 0 to remaining capacity space
            _maxValue = (long) Math.Floor(Math.Min(_deliveryLoadCapacity, _ubModel.CurrentValue));
            // The amount stored earlier, such as the seed from InitializeData, is clamped to the
            // new cap.
            long delivering = Math.Min(Model.MarchSetupModel.Resources[_ubModel.PossessedStat.Id], _maxValue);
            
            // Written back so that the model never keeps more than the cap.
            Model.MarchSetupModel.Resources[_ubModel.PossessedStat.Id] = delivering;
            
            Slider.Parameters.MaxValue = _maxValue;
            Slider.Parameters.CurrentValue = delivering;
            
            LootText.Parameters.LocalizedText = ProportionalKey.Text(MillenniumKey.Text(), LoadCapacityKey.Text());
            LootProgress.Parameters.Texts[0].LocalizedText = ProportionalKey.Text(delivering.ToQuantityString(), _deliveryLoadCapacity.ToQuantityString());
            // Example: 650 delivered against a capacity of 1300 fills the bar to 0.5.
            LootProgress.Parameters.Value = (float) (delivering / _deliveryLoadCapacity);

            // Example: a conversion of 1.25 shows a bonus of 0.25 in _bonusFormatKey's format, and
            // for 800 delivered the total is 1000.
            double conversion = _mtfEventHelper.GetHandInPointConversion(delivering);
            PointsBonusText.Parameters.LocalizedText = _localizationSystem.FormattedNumber(conversion - 1, _bonusFormatKey.Key);
            PointsTotalText.Parameters.LocalizedText = (conversion * delivering).ToQuantityStringFull();
            
            base.UpdateComponentsParameters();
        }
        
        protected override void UpdateComponentsData()
        {
            SliderWithInputField slideWithInput = Slider.As<SliderWithInputField>();
            // Pushes the parameters only when the computed amount differs from the last slider
            // value, for instance after capping lowered it; otherwise the widget keeps its own
            // state.
            if ((long) Slider.Parameters.CurrentValue != _currentValue)
            {
                slideWithInput.UpdateData(Slider.Parameters);
            }

            // Sets the maximum only when it has changed.
            if ((long) slideWithInput.MaximumValue != _maxValue)
            {
                slideWithInput.MaximumValue = _maxValue;
            }

            PointsBonusText.As<LabelWidget>().UpdateData(PointsBonusText.Parameters);
            PointsTotalText.As<LabelWidget>().UpdateData(PointsTotalText.Parameters);
            
            base.UpdateComponentsData();
        }

        private void OnDeploymentInfoUpdatedEvent(DeploymentInfoUpdatedEvent eventData)
        {
            // Treats the update as if the full floored holdings had been chosen, so the new
            // capacity then caps the amount.
            OnQuantitySliderValueChanged((float)Math.Floor(_ubModel.CurrentValue));
        }
    }
}
