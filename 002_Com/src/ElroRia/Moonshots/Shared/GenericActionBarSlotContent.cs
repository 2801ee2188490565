/*
 * Slot description carrying action-bar parameters; MultilineActionBar builds one per row.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    [Serializable]
    public class GenericActionBarSlotContent : SlotContent
    {
        public GenericActionBarParameters Parameters;
    }
}
