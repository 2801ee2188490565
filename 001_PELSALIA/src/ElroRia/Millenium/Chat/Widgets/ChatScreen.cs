using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat.Widgets
{
    /// <summary>
    /// The chat screen the footer's chat button opens: one tab a chat channel; all tab behaviour
    /// comes from ScreenWithTabs.
    /// </summary>
    public class ChatScreen : ScreenWithTabs<ScreenWithTabsParameters>
    {
    }
}
