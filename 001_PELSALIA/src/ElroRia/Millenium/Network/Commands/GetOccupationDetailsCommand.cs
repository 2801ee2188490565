/*
 * Asks the server for the occupation report of one mail, using its MailId. On success it raises an
 * event with the returned report and the saved mail data; a server error is thrown as a
 * CommandException.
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
    public sealed class GetOccupationDetailsCommand : ClientServerCommand<GetOccupationReportRequest, GetOccupationReportResponse>
    {
        /// <summary>
        /// The full mail is kept, not just its id, because the event built in ProcessResponse needs
        /// the whole MailData object.
        /// </summary>
        private MailData _savedMailData;
        
        public GetOccupationDetailsCommand(MailData mailData) : base((int)GameCommands.GetOccupationDetails)
        {
            _savedMailData = mailData;
            Request.MailId = _savedMailData.MailId;
        }
        
        public override void ProcessResponse(GetOccupationReportResponse response)
        {
            // Error is checked first. Response.Report is read only on the success path.
            if (response.Error== null)
                EventsManager.SendEvent(new ServerOccupationDetailsUpdatedEvent().Set(response.Report, _savedMailData));
            else
                throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
