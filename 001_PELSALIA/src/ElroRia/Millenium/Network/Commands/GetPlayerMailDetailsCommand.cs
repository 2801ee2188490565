/*
 * Fetches the contents of a mail sent by another player, identified by MailId. On success it
 * raises an event that pairs the returned PlayerMailItem with the mail data passed to the
 * constructor; on failure it throws the server error.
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
    public sealed class GetPlayerMailDetailsCommand : ClientServerCommand<GetPlayerMailItemRequest, GetPlayerMailItemResponse>
    {
        /// <summary>
        /// The mail is saved at construction time so the response handler can attach it. The
        /// request itself carries only the id.
        /// </summary>
        private MailData _savedMailData;
        
        public GetPlayerMailDetailsCommand(MailData mailData) : base((int)GameCommands.GetPlayerMailDetails)
        {
            _savedMailData = mailData;
            Request.MailId = _savedMailData.MailId;
        }
        
        public override void ProcessResponse(GetPlayerMailItemResponse response)
        {
            // The PlayerMailItem is forwarded together with the saved mail, or the error becomes a
            // CommandException.
            if (response.Error== null)
                EventsManager.SendEvent(new ServerPlayerMailDetailsUpdatedEvent().Set(response.PlayerMailItem, _savedMailData));
            else
                throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
