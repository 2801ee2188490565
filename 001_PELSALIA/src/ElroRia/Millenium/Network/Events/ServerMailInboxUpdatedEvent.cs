using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     An event that is dispatched as a response to an request command to update the player's received mails.
    /// </summary>
    public class ServerMailInboxUpdatedEvent : GameEvent
    {
        /// <summary>
        /// Public field holding the inbox mails exactly as received.
        /// </summary>
        public List<InboxMail> Mails;

        public ServerMailInboxUpdatedEvent Set(List<InboxMail> mails)
        {
            Mails = mails;
            return this;
        }
    }
}
