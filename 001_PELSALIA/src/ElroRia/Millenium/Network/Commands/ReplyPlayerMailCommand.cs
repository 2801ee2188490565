/*
 * Sends a reply to a player mail, filling the request from a SendMailRequestEvent and addressing
 * it by the replied-to mail's id rather than by receiver names.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Network.Events;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class ReplyPlayerMailCommand : ClientServerCommand<ReplyPlayerMailRequest, ReplyPlayerMailResponse>
    {
        public ReplyPlayerMailCommand(SendMailRequestEvent eventData)
            : base((int)CommandId.ReplyPlayerMail)
        {
            Request.ChangedSubject = eventData.Subject;
            Request.Text = eventData.Content;
            Request.Coordinates = eventData.Positions;
            // A null ReplyToMail throws here in the constructor.
            Request.MailId = eventData.ReplyToMail.MailId;
            Request.WorldMapBookmarks = eventData.Bookmarks;
        }

        public override void ProcessResponse(ReplyPlayerMailResponse response)
        {
            // Errors are reported only through the event's error field and never thrown; the
            // unknown-names slot is null because this request sets no receiver names.
            Moonshots.Shared.EventsManager.SendEvent(new ServerSentMailEvent().Set(response.Error, null));
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException();
        }
    }
}
