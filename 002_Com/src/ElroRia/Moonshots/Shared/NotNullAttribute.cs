using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Marks a serialized field that must be assigned in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NotNullAttribute : Attribute
    {
    }
}
