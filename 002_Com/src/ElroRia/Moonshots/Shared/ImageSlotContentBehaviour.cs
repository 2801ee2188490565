/*
 * Slot behaviour that exposes its image parameters through IHasParameters, for a slot limited to
 * widgets using ImageParameters models.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public class ImageSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        [NonSerialized]
        [SlotConstrain(typeof(IUseWidgetModel<ImageParameters>))]
        protected SlotContent SlotContent;

        public ImageParameters SlotParameters;

        public object Parameters
        {
            get { return SlotParameters; }
        }
    }
}
