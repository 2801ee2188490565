/*
 * Slot description that carries title-bar parameters alongside the inherited slot data.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    [Serializable]
    public class DialogTitleBarSlotContent : SlotContent
    {
        public DialogTitleBarParameters Parameters;
    }
}
