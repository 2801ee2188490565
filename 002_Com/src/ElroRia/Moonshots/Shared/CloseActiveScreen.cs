/*
 * Event that makes ScreenManager close the active screen and restore the previous one.
 */
namespace ElroRia.Moonshots.Shared
{
    public class CloseActiveScreen : WidgetEvent
    {
    }
}
