using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     An event that is dispatched as a response to an request command to update a occupation mail's details.
    /// </summary>
    public sealed class ServerOccupationDetailsUpdatedEvent : ServerMailDetailsUpdatedEvent
    {
        public OccupationReport Details { get; private set; }

        /// <summary>
        /// The base Set stores the mail data; Details holds the occupation report.
        /// </summary>
        public ServerOccupationDetailsUpdatedEvent Set(OccupationReport data, MailData mailData)
        {
            Set(mailData);
            Details = data;
            return this;
        }
    }
}
