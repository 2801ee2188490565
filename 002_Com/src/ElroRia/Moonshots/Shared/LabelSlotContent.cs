/*
 * Slot content carrying the LabelParameters used when a label is spawned into it.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class LabelSlotContent : SlotContent
    {
        public LabelParameters Parameters;
    }
}
