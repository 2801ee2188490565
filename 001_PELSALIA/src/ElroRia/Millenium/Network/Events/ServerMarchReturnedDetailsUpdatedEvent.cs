using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     An event that is dispatched as a response to an request command to update a march return completed mail's details.
    /// </summary>
    public sealed class ServerMarchReturnedDetailsUpdatedEvent : ServerMailDetailsUpdatedEvent
    {
        public ReturningMarchReport Details { get; private set; }

        /// <summary>
        /// The base Set stores the mail data first, then Details is filled in.
        /// </summary>
        public ServerMarchReturnedDetailsUpdatedEvent Set(ReturningMarchReport data, MailData mailData)
        {
            Set(mailData);
            Details = data;
            return this;
        }
    }
}
