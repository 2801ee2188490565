/*
 * Component exposing its LabelParameters through IHasParameters, with a non-serialized slot
 * constrained to widgets using LabelParameters as their model.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    public class LabelSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        [SlotConstrain(typeof(IUseWidgetModel<LabelParameters>))]
        [NonSerialized]
        protected SlotContent SlotContent;

        public LabelParameters LabelParameters;

        public object Parameters { get { return LabelParameters; } }
    }
}
