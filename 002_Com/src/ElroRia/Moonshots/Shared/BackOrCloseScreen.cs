namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Represents the BackOrCloseScreen event.
    /// </summary>
    public class BackOrCloseScreen : WidgetEvent
    {
    }
}
