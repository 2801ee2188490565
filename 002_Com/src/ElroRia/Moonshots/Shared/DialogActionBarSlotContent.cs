/*
 * Slot content that carries the parameters for a dialog action bar placed in a slot.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class DialogActionBarSlotContent : SlotContent
    {
        public DialogActionBarParameters Parameters;
    }
}
