using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The parameters type a widget takes as its model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ScreenWidgetParameterConstrainAttribute : Attribute
    {
        public Type ParametersType { get; private set; }

        public ScreenWidgetParameterConstrainAttribute(Type value)
        {
            ParametersType = value;
        }
    }
}
