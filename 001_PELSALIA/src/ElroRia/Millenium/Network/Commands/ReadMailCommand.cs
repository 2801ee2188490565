/*
 * Marks a list of mails in one category as read on the server. On success it raises
 * ServerReadMailEvent. Otherwise it throws a CommandException carrying the server error and the
 * message id.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class ReadMailCommand : ClientServerCommand<MarkMailAsReadRequest, MarkMailAsReadResponse>
    {
        public ReadMailCommand(List<string> mailIds, Com.Elroria.Millennium.Protobuf.Mail.Category mailCategory)
            : base((int)CommandId.ReadMail)
        {
            Request.MailId = mailIds;
            Request.Category = mailCategory;
        }

        public override void ProcessResponse(MarkMailAsReadResponse response)
        {
            if (response.Error == null)
            {
                // The event reuses the ids and category stored in the request rather than anything
                // from the response, so listeners see exactly what was sent to be marked as read.
                Moonshots.Shared.EventsManager.SendEvent(new ServerReadMailEvent().Set(Request.MailId, Request.Category));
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
