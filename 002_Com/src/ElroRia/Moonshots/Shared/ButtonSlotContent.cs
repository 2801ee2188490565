/*
 * Slot content that carries a ButtonParameters instance, created empty by default.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ButtonSlotContent : SlotContent
    {
        public ButtonParameters Parameters = new ButtonParameters();
    }
}
