using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The layout or widget type the widget is placed in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SlotParentAttribute : Attribute
    {
        public Type ParentType { get; private set; }

        public SlotParentAttribute(Type value)
        {
            ParentType = value;
        }
    }
}
