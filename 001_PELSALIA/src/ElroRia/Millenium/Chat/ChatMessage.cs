using System;

namespace ElroRia.Millenium.Chat
{
    /// <summary>
    /// One message received in a chat channel: the channel, the sender's name and alliance tag,
    /// the text, when it was sent (UTC) and the sender's player id (0 when unknown).
    /// </summary>
    public class ChatMessage
    {
        public ChatMessage(string channel, string user, string allianceTag, string text, DateTime date, long playerId)
        {
            Channel = channel;
            User = user;
            AllianceTage = allianceTag;
            Text = text;
            Date = date;
            PlayerId = playerId;
        }

        public string Channel { get; private set; }
        public string User { get; private set; }
        public string AllianceTage { get; private set; }
        public string Text { get; private set; }
        public DateTime Date { get; private set; }
        public long PlayerId { get; private set; }
    }
}
