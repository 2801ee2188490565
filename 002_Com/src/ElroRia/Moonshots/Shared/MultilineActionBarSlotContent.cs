/*
 * Slot description carrying multiline action-bar parameters with the inherited slot data.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    [Serializable]
    public class MultilineActionBarSlotContent : SlotContent
    {
        public MultilineActionBarParameters Parameters;
    }
}
