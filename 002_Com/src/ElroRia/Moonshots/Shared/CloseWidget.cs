namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Asks for the widget with the given id to be closed.
    /// </summary>
    public class CloseWidget : WidgetEvent
    {}
}
