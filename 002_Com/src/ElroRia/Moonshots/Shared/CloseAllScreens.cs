/*
 * Event that makes ScreenManager dispose the active screen and every inactive screen.
 */
namespace ElroRia.Moonshots.Shared
{
    public class CloseAllScreens : WidgetEvent
    {
    }
}
