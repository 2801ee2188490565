/*
 * Asks the server for the full battle report behind one mail. The mail that was passed in is kept
 * so that the details event can pair the returned report with it.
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
    public sealed class GetBattleReportDetailsCommand : ClientServerCommand<GetBattleReportRequest, GetBattleReportResponse>
    {
        /// <summary>
        /// This holds the mail passed to the constructor. Only its MailId goes into the request,
        /// and the whole object is handed to the event in ProcessResponse.
        /// </summary>
        private MailData _savedMailData;

        public GetBattleReportDetailsCommand(MailData mail) : base((int)GameCommands.GetBattleReportDetails)
        {
            _savedMailData = mail;
            Request.MailId = mail.MailId;
        }


        public override void ProcessResponse(GetBattleReportResponse response)
        {
            // On success, the report is sent together with the saved mail. Otherwise the error is
            // thrown as a CommandException.
            if (response.Error== null)
                EventsManager.SendEvent(new ServerBattleReportDetailsUpdatedEvent().Set(response.Report, _savedMailData));
            else
                throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
