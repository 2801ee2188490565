using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Marks a serialized localization key field, so the inspector offers the keys of the
    /// language data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizeAttribute : Attribute
    {
    }
}
