using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The path of the widget's prefab under the widgets root.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DialogWidgetRootPathAttribute : Attribute
    {
        public string Path { get; private set; }

        public DialogWidgetRootPathAttribute(string value)
        {
            Path = value;
        }
    }
}
