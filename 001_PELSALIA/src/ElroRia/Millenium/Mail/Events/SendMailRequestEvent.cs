using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
    /// <summary>
    ///     Event which contains the data to send out a Mail
    /// </summary>
    public sealed class SendMailRequestEvent : GameEvent
    {
        /// <summary>
        ///     The mail which is replied to
        /// </summary>
        public MailPlayerData ReplyToMail { get; private set; }

        /// <summary>
        ///     subject of the mail
        /// </summary>
        public string Subject { get; private set; }

        /// <summary>
        ///     content of the mail
        /// </summary>
        public string Content { get; private set; }

        /// <summary>
        ///     List of receivers of the mail
        /// </summary>
        public List<string> Receivers { get; private set; }

        /// <summary>
        ///     Optional position which can be send out with the mail
        /// </summary>
        public List<WorldMapPosition> Positions { get; private set; }

        /// <summary>
        ///     Optional bookmarks which can be send out with the mail
        /// </summary>
        public List<WorldMapBookmark> Bookmarks { get; private set; }

        /// <summary>
        ///     Id of the alliance member which receives the mail
        /// </summary>
        public long AllianceReceiver { get; private set; }

        /// <summary>
        ///     Indicates if it should be send to the alliance
        /// </summary>
        public bool SendToAlliance { get; private set; }


        /// <summary>
        ///     Sets the data of the mail
        /// </summary>
        /// <param name="replyToMail"> Optional: Parent mail for this mail </param>
        public SendMailRequestEvent Set(string subject, string content, MailPlayerData replyToMail = null)
        {
            // Each call overwrites the reply target, so calling without a parent mail clears any
            // earlier reply target to null.
            ReplyToMail = replyToMail;
            Subject = subject;
            Content = content;
            return this;
        }


        /// <summary>
        ///     Sets the position of the mail
        /// </summary>
        public SendMailRequestEvent Set(List<WorldMapPosition> positions)
        {
            // The list is stored by reference, so later changes by the caller show up in this
            // event; passing null removes earlier positions.
            Positions = positions;
            return this;
        }


        /// <summary>
        ///     Sets the bookmarks of the mail
        /// </summary>
        public SendMailRequestEvent Set(List<WorldMapBookmark> bookmarks)
        {
            // The list is stored by reference, like the positions; passing null removes earlier
            // bookmarks.
            Bookmarks = bookmarks;
            return this;
        }


        /// <summary>
        ///     Sets the alliance receiver of the mail
        /// </summary>
        public SendMailRequestEvent SetAllianceReceiver(long allianceMemberId)
        {
            // Also sets SendToAlliance to true, so a later MarkAsAlliance(false) must come after
            // this call to turn the flag off again.
            AllianceReceiver = allianceMemberId;
            SendToAlliance = true;
            return this;
        }


        /// <summary>
        ///     Sets the receivers of the mail
        /// </summary>
        public SendMailRequestEvent SetReceivers(List<string> receivers)
        {
            // Stored by reference and not checked; null or an empty list is kept as given.
            Receivers = receivers;
            return this;
        }


        /// <summary>
        ///     Sets the flag if it should be send to the alliance or not
        /// </summary>
        public SendMailRequestEvent MarkAsAlliance(bool sendToAlliance)
        {
            // Leaves AllianceReceiver unchanged, so a member id set earlier stays on the event
            // when the flag is turned off.
            SendToAlliance = sendToAlliance;
            return this;
        }
    }
}
