/*
 * Slot content carrying DynamicEntryListParameters for a dynamic list slot.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class DynamicEntryListSlotContent : SlotContent
    {
        public DynamicEntryListParameters Parameters;
    }
}
