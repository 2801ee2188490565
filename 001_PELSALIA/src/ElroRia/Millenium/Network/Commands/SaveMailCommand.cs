/*
 * Asks the server to move one mail into saved storage. On success it raises ServerSaveMailEvent
 * with that mail and the flag true; UnsaveMailCommand raises the same event with false. A server
 * error becomes a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Network.Events;
using System.Collections.Generic;
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class SaveMailCommand : ClientServerCommand<SaveMailRequest, SaveMailResponse>
    {
        private List<MailData> _savedMail;

        public SaveMailCommand(List<MailData> mailData)
            : base((int)CommandId.SaveMail)
        {
            // Only index 0 is read, for both the request and the event, so later entries have no
            // effect; an empty list makes this indexer throw ArgumentOutOfRangeException.
            _savedMail = new List<MailData> { mailData[0] };
            Request.MailId = mailData[0].MailId;
            Request.Category = mailData[0].MailCategory;
        }

        public override void ProcessResponse(SaveMailResponse response)
        {
            if (response.Error == null)
            {
                Moonshots.Shared.EventsManager.SendEvent(new ServerSaveMailEvent().Set(_savedMail, true));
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
