/*
 * Sends a new player mail addressed by receiver names, filling subject, text, coordinates and
 * bookmarks from a SendMailRequestEvent.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class SendPlayerMailCommand : ClientServerCommand<SendPlayerMailRequest, SendPlayerMailResponse>
    {
        public SendPlayerMailCommand(SendMailRequestEvent eventData)
            : base((int)CommandId.SendPlayerMail)
        {
            Request.Subject = eventData.Subject;
            Request.Text = eventData.Content;
            Request.Coordinates = eventData.Positions;
            Request.ReceiverNames = eventData.Receivers;
            Request.WorldMapBookmarks = eventData.Bookmarks;
        }

        public override void ProcessResponse(SendPlayerMailResponse response)
        {
            // The event fires on every response, carrying the error, which is null on success, and
            // the server's UnknownNames list of given names it reported as unknown. On failure the
            // exception is thrown only after listeners have been notified.
            Moonshots.Shared.EventsManager.SendEvent(new ServerSentMailEvent().Set(response.Error, response.UnknownNames));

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
