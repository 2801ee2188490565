/*
 * Asks the server for one system mail's full item by its mail id. On success it broadcasts the
 * returned item paired with the MailData the command was built from. A server error becomes a
 * CommandException instead.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class GetSystemMailDetailsCommand : ClientServerCommand<GetSystemMailItemRequest, GetSystemMailItemResponse>
    {
        /// <summary>
        /// Kept from the constructor because ProcessResponse pairs it with response.SystemMailItem
        /// in the same event, so listeners get both the server item and the local mail it belongs
        /// to.
        /// </summary>
        private MailData _savedMailData;

        public GetSystemMailDetailsCommand(MailData mailData)
            : base((int)CommandId.GetSystemmailDetails)
        {
            Request.MailId = mailData.MailId;
            _savedMailData = mailData;
        }

        public override void ProcessResponse(GetSystemMailItemResponse response)
        {
            if (response.Error == null)
            {
                Moonshots.Shared.EventsManager.SendEvent(new ServerSystemMailDetailsUpdatedEvent().Set(response.SystemMailItem, _savedMailData));
            }
            else
            {
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException();
        }
    }
}
