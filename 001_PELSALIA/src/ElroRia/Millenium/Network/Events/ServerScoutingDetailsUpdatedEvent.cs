/*
 * Scouting-report variant of the mail-detail event that adds the report to the base MailData.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
    public sealed class ServerScoutingDetailsUpdatedEvent : ServerMailDetailsUpdatedEvent
    {
        public ScoutingReport Details { get; private set; }

        public ServerScoutingDetailsUpdatedEvent Set(ScoutingReport data, MailData mailData)
        {
            Details = data;
            // The base Set returns the base type, so its result is dropped and this method returns
            // this to keep the derived type.
            Set(mailData);

            return this;
        }
    }
}
