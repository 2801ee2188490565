using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat.Widgets
{
    /// <summary>
    /// One line of the chat footer: the sender's shown name and the (shortened) text.
    /// </summary>
    public class ChatFooterMessageEntryParameters : WidgetParameters
    {
        public string Name;
        public string Text;

        public ChatFooterMessageEntryParameters Set(string name, string text)
        {
            Name = name;
            Text = text;
            return this;
        }
    }
}
