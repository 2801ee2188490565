using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     An event that is dispatched as a response to an request command to update the player's received mails.
    /// </summary>
    public class ServerMailAllianceUpdatedEvent : GameEvent
    {
        /// <summary>
        /// Public field holding the alliance mail headers exactly as received.
        /// </summary>
        public List<PlayerMailHeader> Mails;

        public ServerMailAllianceUpdatedEvent Set(List<PlayerMailHeader> mails)
        {
            Mails = mails;
            return this;
        }
    }
}
