// Stand-in for the game's server: player mail. A mail is a conversation (subject and messages)
// between players; each participant holds it in a category (inbox or alliance) with its own read
// and saved state.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;

namespace GameServer
{
    public class MailThread
    {
        public string Id;
        public string Subject;
        public readonly List<MailThreadMessage> Messages = new List<MailThreadMessage>();
        public readonly List<long> Participants = new List<long>();
    }

    public class MailThreadMessage
    {
        public PlayerState Sender;
        public string Text;
        public DateTime SentAt;
    }

    public class MailEntry
    {
        public MailThread Thread;
        public Category Category;
        public bool Read;
        public bool Saved;
    }

    public partial class World
    {
        private readonly Dictionary<string, MailThread> _mailThreads = new Dictionary<string, MailThread>();
        private long _lastMailId;

        public PlayerState FindByName(string name)
        {
            foreach (PlayerState player in _players.Values)
            {
                if (string.Equals(player.Name, name, StringComparison.OrdinalIgnoreCase))
                    return player;
            }
            return null;
        }

        /// <summary>
        /// Starts a conversation: every receiver gets it unread in the category, the sender read.
        /// </summary>
        public MailThread SendMail(PlayerState sender, List<PlayerState> receivers, string subject, string text, Category category)
        {
            MailThread thread = new MailThread { Id = "mail-" + (++_lastMailId), Subject = subject };
            _mailThreads[thread.Id] = thread;
            thread.Participants.Add(sender.Id);
            foreach (PlayerState receiver in receivers)
            {
                if (!thread.Participants.Contains(receiver.Id))
                    thread.Participants.Add(receiver.Id);
            }
            foreach (long id in thread.Participants)
                Find(id).Mails.Add(new MailEntry { Thread = thread, Category = category });
            Reply(sender, thread, text);
            return thread;
        }

        /// <summary>
        /// Adds a message: the conversation turns unread for everyone but its writer (and comes
        /// back to a participant who had deleted it).
        /// </summary>
        public void Reply(PlayerState sender, MailThread thread, string text)
        {
            thread.Messages.Add(new MailThreadMessage { Sender = sender, Text = text, SentAt = DateTime.UtcNow });
            Category category = Category.Inbox;
            foreach (long id in thread.Participants)
            {
                MailEntry entry = Find(id).FindMail(thread.Id);
                if (entry != null)
                    category = entry.Category;
            }
            foreach (long id in thread.Participants)
            {
                PlayerState participant = Find(id);
                MailEntry entry = participant.FindMail(thread.Id);
                if (entry == null)
                {
                    entry = new MailEntry { Thread = thread, Category = category };
                    participant.Mails.Add(entry);
                }
                entry.Read = participant == sender;
            }
        }

        public PlayerMailHeader ToHeader(MailEntry entry)
        {
            MailThreadMessage last = entry.Thread.Messages[entry.Thread.Messages.Count - 1];
            return new PlayerMailHeader
            {
                Id = entry.Thread.Id,
                SenderName = last.Sender.Name,
                Subject = entry.Thread.Subject,
                Text = last.Text,
                Read = entry.Read,
                Saved = entry.Saved,
                SecondsSinceReceived = (long)(DateTime.UtcNow - last.SentAt).TotalSeconds,
                Badwords = new List<string>()
            };
        }

        public PlayerMailItem ToItem(MailThread thread)
        {
            PlayerMailItem item = new PlayerMailItem { Id = thread.Id, Messages = new List<MailMessage>() };
            foreach (MailThreadMessage message in thread.Messages)
            {
                item.Messages.Add(new MailMessage
                {
                    SenderName = message.Sender.Name,
                    OriginalText = message.Text,
                    SecondsSinceReceived = (long)(DateTime.UtcNow - message.SentAt).TotalSeconds,
                    AllianceId = message.Sender.AllianceId
                });
            }
            return item;
        }
    }
}
