/*
 * Copies the model's value-changed callback and maximum into the quantity slider's slot parameters
 * before spawning it. It then spawns the slider and the owned-amount label together and resolves
 * when both finish.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
    public class SliderDialogContent : Widget<SliderDialogContentParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(SliderWithInputField))]
        protected SliderSlotContent QuantitySlider;
        
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent OwnAmount;
        
        protected override IPromise InitializeData()
        {
            QuantitySlider.Parameters.ValueChangedAction = Model.QuantityValueChanged;
            QuantitySlider.Parameters.MaxValue = Model.MaximumValue;
            return Promise.All(
                SpawnContentInLayout(QuantitySlider, QuantitySlider.Parameters),
                SpawnContentInLayout(OwnAmount, OwnAmount.Parameters));
        }
    }
}
