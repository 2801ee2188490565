using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Shared base for button slot contents: the button parameters, whichever button it is.
    /// </summary>
    [Serializable]
    public abstract class ButtonSlotContentBase : SlotContent
    {
        public virtual ButtonWidgetBaseParameters Params { get; set; }
    }
}
