using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Shared base for button slot contents. It has no members of its own.
    /// </summary>
    [Serializable]
    public abstract class ButtonSlotContentBase : SlotContent
    {
    }
}
