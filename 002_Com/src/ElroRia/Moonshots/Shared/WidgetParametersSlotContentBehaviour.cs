using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A slot behaviour for any widget taking WidgetParameters, with its parameters set in the
    /// inspector.
    /// </summary>
    public class WidgetParametersSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        [NonSerialized]
        [SlotConstrain(typeof(IUseWidgetModel<WidgetParameters>))]
        protected SlotContent SlotContent;

        public WidgetParameters SlotParameters;

        public object Parameters { get { return SlotParameters; } }
    }
}
