/*
 * Slot content carrying the PlaceholderLabelParameters used when a placeholder label is spawned
 * into it.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class PlaceholderLabelSlotContent : SlotContent
    {
        public PlaceholderLabelParameters Parameters;
    }
}
