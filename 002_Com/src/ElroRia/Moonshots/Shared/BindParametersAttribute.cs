using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Binds a parameters class to the widget type that shows it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BindParametersAttribute : Attribute
    {
        public Type WidgetType { get; private set; }

        public BindParametersAttribute(Type value)
        {
            WidgetType = value;
        }
    }
}
