using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat.Widgets
{
    /// <summary>
    /// One chat row: the sender (name, player id, avatar), the text with its translation state
    /// and when it was sent (UTC).
    /// </summary>
    public class ChatTextBodyParameters : WidgetParameters
    {
        public string Name;
        public long PlayerId;
        public int VisualWodId;
        public bool IsOwnMessage;
        /// <summary>
        /// The text shown; the translation when there is one.
        /// </summary>
        public string TextBody;
        public string OriginalTextBody;
        /// <summary>
        /// Empty when the message has no translation.
        /// </summary>
        public string TranslatedLanguage = string.Empty;
        public bool IsTranslationShown;
        public DateTime Date;
        /// <summary>
        /// Numbers the messages received in this session, for the translation toggle.
        /// </summary>
        public long MessageIdPerSession;
    }
}
