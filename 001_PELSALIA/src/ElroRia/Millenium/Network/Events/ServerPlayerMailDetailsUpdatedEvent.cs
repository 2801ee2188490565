using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     An event that is dispatched as a response to an request command to update a player details mail's details.
    /// </summary>
    public sealed class ServerPlayerMailDetailsUpdatedEvent : ServerMailDetailsUpdatedEvent
    {
        public PlayerMailItem Details { get; private set; }

        /// <summary>
        /// The base Set stores the mail data; Details holds the player mail item.
        /// </summary>
        public ServerPlayerMailDetailsUpdatedEvent Set(PlayerMailItem data, MailData mailData)
        {
            Set(mailData);
            Details = data;
            return this;
        }
    }
}
