/*
 * Component exposing its LabelWithImageParameters through IHasParameters, with a non-serialized
 * slot constrained to widgets using that model.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    public class LabelWithImageSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        [SlotConstrain(typeof(IUseWidgetModel<LabelWithImageParameters>))]
        [NonSerialized]
        protected SlotContent SlotContent;

        public LabelWithImageParameters SlotParameters;

        public object Parameters { get { return SlotParameters; } }
    }
}
