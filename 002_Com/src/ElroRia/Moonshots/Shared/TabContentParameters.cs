namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Parameters for the content of a tab.
    /// </summary>
    public class TabContentParameters : WidgetParameters
    {
    }
}
