/*
 * Sends a new mail to alliance members, copying subject, text, coordinates and bookmarks from a
 * SendMailRequestEvent and addressing it by the event's AllianceReceiver value.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class SendAlliancePlayerMailCommand : ClientServerCommand<SendAllianceMailRequest, SendAllianceMailResponse>
    {
        public SendAlliancePlayerMailCommand(SendMailRequestEvent eventData)
            : base((int)CommandId.AllianceSendMail)
        {
            Request.Subject = eventData.Subject;
            Request.Text = eventData.Content;
            Request.Coordinates = eventData.Positions;
            Request.ReceiverPlayerId = eventData.AllianceReceiver;
            Request.WorldMapBookmarks = eventData.Bookmarks;
        }

        public override void ProcessResponse(SendAllianceMailResponse response)
        {
            // The event goes out before the error check, so listeners hear of success and failure
            // alike. On failure a CommandException is thrown only after the event has been sent,
            // and unknown names are always null here.
            Moonshots.Shared.EventsManager.SendEvent(new ServerSentMailEvent().Set(response.Error, null));

            if (response.Error != null)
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
