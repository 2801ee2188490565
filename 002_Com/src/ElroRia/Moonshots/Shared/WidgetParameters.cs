using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Base of the serializable parameter classes that widgets take as their model.
    /// </summary>
    [Serializable]
    public class WidgetParameters : IWidgetModel
    {
    }
}
