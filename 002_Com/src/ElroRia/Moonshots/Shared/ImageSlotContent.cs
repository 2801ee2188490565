/*
 * Slot content carrying ImageParameters for an image slot.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ImageSlotContent : SlotContent
    {
        public ImageParameters Parameters;
    }
}
