/*
 * Slot content carrying the InputFieldParameters used when an input field is spawned into it.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    [Serializable]
    public class InputFieldSlotContent : SlotContent
    {
        public InputFieldParameters Parameters;
    }
}
