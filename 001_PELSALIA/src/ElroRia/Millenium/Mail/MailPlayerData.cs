/*
 * Represents a player-to-player conversation. The PlayerMailHeader supplies the list row: the
 * sender with alliance tag, the subject and a text preview. The PlayerMailItem details carry the
 * message thread. When MailSystem enables it, listed bad words are masked in the subject and
 * preview. MessageList turns the thread into UI entries and keeps them until UpdateHeader resets
 * it. GetMessageData dates each message relative to the moment the details were received.
 */
using System;
using System.Collections.Generic;

using Com.Elroria.Millennium.Protobuf.Mail;

using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Parameters;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail {

    /// <summary>
    /// Mail data class for Player mails.
    /// </summary>
    public sealed class MailPlayerData : MailDataWithDetails<PlayerMailHeader, PlayerMailItem> {
        const string BAD_WORD_FORMATTED = "***";

        public MailPlayerData(PlayerMailHeader mailData, Category category) : base(mailData, category) {
            MailId = ShortData.Id;
            ApplyDate(mailData.SecondsSinceReceived);
        }

        #region Implementation of MailData

        public override string HeaderLine0Text { get { return Systems.Get<MailSystem>().GetAllianceNameAndTag(ShortData.AllianceTag, ShortData.SenderName); } }

        /// <summary>
        /// A null or empty subject yields four spaces instead of an empty string.
        /// </summary>
        public override string HeaderLine1Text {
            get {
                if(string.IsNullOrEmpty(ShortData.Subject)) {
                    return "    ";
                }
                if(Systems.Get<MailSystem>().IsBadWordsEnabled) {
                    return GetDataWithoutBadWords(ShortData.Subject, ShortData.Badwords);
                }
                return ShortData.Subject;
            }
        }

        public override string HeaderLine2Text {
            get {
                string text = ShortData.Text;
                if(Systems.Get<MailSystem>().IsBadWordsEnabled) {
                    text = GetDataWithoutBadWords(ShortData.Text, ShortData.Badwords);
                }

                return RemoveAllEmptyLinesInTheBegining(text);
            }
        }

        /// <summary>
        /// Only '\n' characters are removed, one at a time. Text that begins with '\r' or a space
        /// is returned unchanged.
        /// </summary>
        string RemoveAllEmptyLinesInTheBegining(string text) {
            while(text.StartsWith("\n")) {
                text = text.Remove(0, 1);
            }
            return text;
        }

        /// <summary>
        /// Each listed word is replaced, in list order, by three asterisks wherever it occurs as a
        /// case-sensitive substring. A word inside a longer word is masked too. A null list returns
        /// the text as is.
        /// </summary>
        public static string GetDataWithoutBadWords(string text, List<string> badWords) {
            if(badWords != null) {
                for(int i = 0; i < badWords.Count; i++) {
                    text = text.Replace(badWords[i], BAD_WORD_FORMATTED);
                }
            }
            return text;
        }

        public override void Read() { ShortData.Read = true; }

        public override bool IsRead { get { return ShortData.Read; } }

        public override MailCategoryType ContentCategory { get { return MailCategoryType.PlayerMail; } }

        #endregion

        #region Cache

        private List<object> _messageList;
        /// <summary>
        /// Gets the message list.
        /// </summary>
        /// <value>
        /// The message list.
        /// </value>
        public List<object> MessageList {
            // Requires Details to be set. Entries are added from the last message to the first, so
            // the list is the reverse of Details.Messages. Each entry also holds a reference to
            // this mail.
            get {
                if(_messageList == null) {
                    _messageList = new List<object>(Details.Messages.Count);
                    for(int i = Details.Messages.Count - 1;i >= 0;i--)
                        _messageList.Add(new MailMessageEntryParameters { Message = Details.Messages[i], Mail = this });
                }
                return _messageList;
            }
        }

        #endregion

        public override bool CanReplyToMail { get { return true; } }

        /// <summary>
        /// Empty until details exist or when the thread has no messages. Otherwise it is taken from
        /// the first message in Details.Messages.
        /// </summary>
        public string MailCreator {
            get {
                if(Details == null)
                    return string.Empty;
                if(Details.Messages.Count > 0)
                    return Systems.Get<MailSystem>().GetAllianceNameAndTag(Details.Messages[0].AllianceTag, Details.Messages[0].SenderName);
                return string.Empty;
            }

        }

        /// <summary>
        /// Updates the header.
        /// </summary>
        /// <param name="receivedHeader">The received header.</param>
        public override void UpdateHeader(PlayerMailHeader receivedHeader) {
            // The base call swaps in the new header and clears Details. The cached thread entries
            // are dropped as well, and the timestamp is recomputed from the new header's age.
            base.UpdateHeader(receivedHeader);
            _messageList = null;

            ApplyDate(receivedHeader.SecondsSinceReceived);
        }

        public string GetMessageData(Com.Elroria.Millennium.Protobuf.Mail.MailMessage message) {
            // Example: details received at 12:00:00 and a message received 90 seconds before that
            // give 11:58:30. GetDate shows it as HH:mm when that date is today, otherwise as day
            // and month.
            long lastMessageTimestamp = ReceivedDetailsTime.AddSeconds(-message.SecondsSinceReceived).Ticks;
            return MailData.GetDate(lastMessageTimestamp, false);
        }

        #region Saving

        public override bool IsSaved {
            get {
                return ShortData.Saved;
            }
        }

        public override void Save(bool isSaved) {
            this.ShortData.Saved = isSaved;
        }

        #endregion
    }
}
