/*
 * Carries what a quantity slider dialog needs: a callback for slider value changes, the consumable
 * id, the slider maximum and an optional text. Set assigns all four and returns the same instance.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
    public class SliderDialogContentParameters : WidgetParameters
    {
        public Action<float> QuantityValueChanged { get; protected set; }

        public int ConsumableId { get; protected set; }

        public int MaximumValue { get; protected set; }
        
        public string OptionalText { get; protected set; }
        
        /// <summary>
        /// optionalText defaults to an empty string when omitted.
        /// </summary>
        public SliderDialogContentParameters Set(Action<float> quantityValueChanged, int consumableId, int maximumValue, string optionalText = "")
        {
            this.QuantityValueChanged = quantityValueChanged;
            this.ConsumableId = consumableId;
            this.MaximumValue = maximumValue;
            this.OptionalText = optionalText;
            
            return this;
        }
    }
}
