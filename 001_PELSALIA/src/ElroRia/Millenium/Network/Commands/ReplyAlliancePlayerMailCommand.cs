/*
 * Sends a reply to an alliance mail, copying subject, text, coordinates and bookmarks from a
 * SendMailRequestEvent and addressing it by the id of the mail being replied to.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Network.Events;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class ReplyAlliancePlayerMailCommand : ClientServerCommand<ReplyAllianceMailRequest, ReplyAllianceMailResponse>
    {
        public ReplyAlliancePlayerMailCommand(SendMailRequestEvent eventData)
            : base((int)CommandId.ReplyAllianceMail)
        {
            Request.ChangedSubject = eventData.Subject;
            Request.Text = eventData.Content;
            Request.Coordinates = eventData.Positions;
            // ReplyToMail must be non-null, or reading MailId throws inside the constructor.
            Request.MailId = eventData.ReplyToMail.MailId;
            Request.WorldMapBookmarks = eventData.Bookmarks;
        }

        public override void ProcessResponse(ReplyAllianceMailResponse response)
        {
            // Nothing is thrown here: success and failure both reach listeners as one
            // ServerSentMailEvent, with the error null on success and no unknown-name list.
            Moonshots.Shared.EventsManager.SendEvent(new ServerSentMailEvent().Set(response.Error, null));
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException();
        }
    }
}
