using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     An event that is dispatched as a response to an request command to update a delivery returned mail's details.
    /// </summary>
    public sealed class ServerDeliveryReturnedDetailsUpdatedEvent : ServerMailDetailsUpdatedEvent
    {
        public ReturningMarchReport Details { get; private set; }

        /// <summary>
        /// Details is a returning march report, the same type used for march returned mail.
        /// </summary>
        public ServerDeliveryReturnedDetailsUpdatedEvent Set(ReturningMarchReport data, MailData mailData)
        {
            Set(mailData);
            Details = data;
            return this;
        }
    }
}
