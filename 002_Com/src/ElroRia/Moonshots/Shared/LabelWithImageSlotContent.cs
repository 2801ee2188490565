/*
 * Slot content carrying the LabelWithImageParameters used when the composite widget is spawned
 * into it.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    [Serializable]
    public class LabelWithImageSlotContent : SlotContent
    {
        public LabelWithImageParameters Parameters;
    }
}
