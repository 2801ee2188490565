/*
 * Asks the server for the report of a march that returned, identified by its mail id. It sends one
 * of three detail events depending on what the report contains, and each event includes the
 * original mail data.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class GetMarchReturnedDetailsCommand : ClientServerCommand<GetReturningMarchReportRequest, GetReturningMarchReportResponse>
    {
        /// <summary>
        /// The mail given to the constructor is kept here, so every branch in ProcessResponse can
        /// hand it on with the report.
        /// </summary>
        private MailData _savedMailData;
        
        public GetMarchReturnedDetailsCommand(MailData mailData) : base((int)GameCommands.GetMarchReturnedDetails)
        {
            _savedMailData = mailData;
            Request.MailId = _savedMailData.MailId;
        }
        
        public override void ProcessResponse(GetReturningMarchReportResponse response)
        {
            if (response.Error== null)
            {
                // The branches are checked in order and exactly one event is sent. A
                // ScoutingReport that is not null wins first, then ScenarioType.Supply, then the
                // general march event. For example, a report that has a scouting report and a
                // Supply scenario still goes out as scouting details.
                if (response.Report.ScoutingReport!= null)
                    EventsManager.SendEvent(new ServerScoutingDetailsUpdatedEvent().Set(response.Report.ScoutingReport, _savedMailData));
                else if (response.Report.ScenarioType == ScenarioType.Supply)
                    EventsManager.SendEvent(new ServerDeliveryReturnedDetailsUpdatedEvent().Set(response.Report, _savedMailData));
                else
                    EventsManager.SendEvent(new ServerMarchReturnedDetailsUpdatedEvent().Set(response.Report, _savedMailData));
            }
            else
                throw new CommandException(response.Error, MessageId);
        }
        public override void ProcessMockResponse()
        {
        }
    }
}
