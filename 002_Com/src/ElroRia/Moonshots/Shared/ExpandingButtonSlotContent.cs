/*
 * Slot content that carries ExpandingButtonParameters, created with its constructor defaults.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ExpandingButtonSlotContent : SlotContent
    {
        public ExpandingButtonParameters Parameters = new ExpandingButtonParameters();
    }
}
