using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat.Widgets
{
    /// <summary>
    /// The header of a chat tab: its title and whether the chat settings button shows.
    /// </summary>
    public class ChatTabHeaderParameters : WidgetParameters
    {
        public string TabTitle;
        public bool ShowSettings;
    }
}
