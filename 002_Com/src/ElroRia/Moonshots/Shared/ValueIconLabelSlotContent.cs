/*
 * Slot content carrying the ValueIconLabelParameters used when the widget is spawned into it.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ValueIconLabelSlotContent : SlotContent
    {
        public ValueIconLabelParameters Parameters;
    }
}
