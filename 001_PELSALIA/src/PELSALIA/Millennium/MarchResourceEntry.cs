/*
 * Lets the player choose how much of one resource to send with a march. The entry shows an icon, a
 * name, the owned amount and a slider with an input field. It observes its ResourceModel and runs
 * a full refresh whenever that model changes. Slider moves store the floored value in the model
 * and broadcast MarchResourceQuantityChangedEvent. SetLimit lets a caller cap the slider, whose
 * maximum is the smaller of the limit and the floored owned amount.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchResourceEntry : ListEntry<MarchResourceEntryParameters>, ElroRia.Moonshots.Shared.IObserver<ResourceModel>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent Icon;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent AmountText;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent TitleText;
        [SerializeField, SlotConstrain(typeof(SliderWithInputField))] protected SliderSlotContent QuantitySlider;
        /// <summary>
        /// Formatted with the resource's name to build the title.
        /// </summary>
        [SerializeField] private LocalizationKey _shipResourceLocKey;

        protected override IPromise InitializeData()
        {
            UpdateComponentsParameters();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(AmountText, AmountText.Parameters),
                SpawnContentInLayout(TitleText, TitleText.Parameters),
                SpawnContentInLayout(QuantitySlider, QuantitySlider.Parameters));
        }

        protected override void AddListeners()
        {
            Model.ResourceModel.AddObserver(this);
        }

        protected override void RemoveListeners()
        {
            // Guards against a Model that Dispose has already cleared, and against a missing
            // resource model.
            if (Model != null && Model.ResourceModel != null)
            {
                Model.ResourceModel.RemoveObserver(this);
            }
        }

        public void OnObservableChanged(ResourceModel resourceModel)
        {
            // Refreshes through the full update path; the returned promise is discarded.
            OnDataChanged();
        }

        public override void Dispose()
        {
            base.Dispose();
            Model = null;
        }

        protected void OnQuantitySliderValueChanged(float newValue)
        {
            // Fractions are dropped, so 12.7 becomes 12.
            long newLongValue = (long) Math.Floor(newValue);
            Model.CurrentResourceQuantity = newLongValue;
            
            EventsManager.SendEvent<MarchResourceQuantityChangedEvent>(
                new MarchResourceQuantityChangedEvent().Set(
                    new Com.Elroria.Millennium.Protobuf.Commons.Quantity
                    {
                        WodId = Model.ResourceModel.PossessedStat.Id,
                        Amount = newLongValue
                    }));
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
            return base.OnDataChanged();
        }

        /// <summary>
        /// Example: with limit 500, 320.9 owned and 200 chosen, MaxValue becomes 320 and
        /// CurrentValue becomes 200.
        /// </summary>
        public void SetLimit(long limit)
        {
            // A negative limit is clamped to 0.
            Model.Limit = Math.Max(limit, 0);
            QuantitySlider.Parameters.MaxValue = Mathf.Min(Model.Limit, (long) Math.Floor(Model.ResourceModel.CurrentValue));
            QuantitySlider.Parameters.CurrentValue = Mathf.Min(Model.CurrentResourceQuantity, Model.Limit);
            // Updates only the slider widget; the labels are left as they are.
            QuantitySlider.As<SliderWithInputField>().UpdateData(QuantitySlider.Parameters);
        }

        private void UpdateComponentsParameters()
        {
            TitleText.Parameters.Text = _shipResourceLocKey.Text(Model.ResourceModel.Name);
            AmountText.Parameters.Text = Model.ResourceModel.CurrentValue.ToQuantityString();
            Icon.Parameters.SpriteId = Model.ResourceModel.IconId;
            // Uses the same cap as SetLimit, but unlike SetLimit it does not clamp CurrentValue to
            // the limit here.
            QuantitySlider.Parameters.MaxValue = Mathf.Min(Model.Limit, (long) Math.Floor(Model.ResourceModel.CurrentValue));
            QuantitySlider.Parameters.CurrentValue = Model.CurrentResourceQuantity;
            QuantitySlider.Parameters.ValueChangedAction = OnQuantitySliderValueChanged;
        }

        private void UpdateComponentsData()
        {
            TitleText.As<LabelWidget>().UpdateData(TitleText.Parameters);
            AmountText.As<LabelWidget>().UpdateData(AmountText.Parameters);
            Icon.As<ImageWidget>().UpdateData(Icon.Parameters);
            QuantitySlider.As<SliderWithInputField>().UpdateData(QuantitySlider.Parameters);
        }
    }
}
