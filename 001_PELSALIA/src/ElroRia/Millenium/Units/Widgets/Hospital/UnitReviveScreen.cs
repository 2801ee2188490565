using PELSALIA.Millennium;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Units.Widgets.Production;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Units.Widgets.Hospital
{
    /// <summary>
    /// Detail screen for queuing hospitalized units for revival; the slider is capped at the
    /// hospitalized count and the Queue button shows the revival time.
    /// </summary>
    public class UnitReviveScreen : CombatAssetDetailScreen
    {
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Queue;
        [SerializeField, SlotConstrain(typeof(ValueIconLabel))]
        protected ValueIconLabelSlotContent ReviveCount;

        /// <summary>
        /// The action is assigned before the button is spawned so the spawned widget receives it
        /// with its parameters.
        /// </summary>
        protected override IPromise InitializeData()
        {
            Queue.Parameters.Action = QueueClicked;

            return Promise.All(
                SpawnContentInLayout(Queue, Queue.Parameters),
                SpawnContentInLayout(ReviveCount, ReviveCount.Parameters),
                base.InitializeData());
        }

        /// <summary>
        /// Sends the amount the slider shows, as the production screens do, then closes this screen.
        /// </summary>
        private void QueueClicked()
        {
            EventsManager.SendEvent<UnitQueuedForRevivalEvent>(new UnitQueuedForRevivalEvent().Set(Model.UnitId, (int)SelectedUnitsCount));
            EventsManager.SendEvent<CloseActiveScreen>(null);
        }

        /// <summary>
        /// The slider starts at the model's revive count within the slider's range, and its costs and
        /// the button time are shown for that amount before any slider change.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            QuantitySlider.As<SliderWithInputField>().CurrentValue = Mathf.Clamp(Model.UnitReviveCount, QuantitySlider.Parameters.MinValue, QuantitySlider.Parameters.MaxValue);
            OnQuantitySliderValueChanged(SelectedUnitsCount);
        }

        protected override long GetSliderCapacity()
        {
            return Systems.Get<UnitsSystem>().GetHospitalizedCount(Model.UnitId);
        }

        protected override void OnQuantitySliderValueChanged(float newValue)
        {
            base.OnQuantitySliderValueChanged(newValue);
            // The slider yields a float; flooring keeps the timed amount whole, so 3.9 shows 3's time.
            UpdateReviveCount(Mathf.FloorToInt(newValue));
        }

        protected override System.Collections.Generic.Dictionary<int, long> GetCosts(long amount)
        {
            return Systems.Get<UnitsSystem>().GetReviveCosts(Model.UnitId, amount);
        }

        /// <summary>
        /// Only the button's inline time text changes here; costs come separately through GetCosts.
        /// </summary>
        private void UpdateReviveCount( long reviveCount)
        {
            UnitsSystem unitsSystem = Systems.Get<UnitsSystem>();
            long reviveTime = unitsSystem.GetReviveTime(Model.UnitId, reviveCount);
            Queue.As<DefaultButtonWidget>().SetInlineText(reviveTime.ToTimeString());
        }
    }
}
