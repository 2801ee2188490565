/*
 * Sends a request to delete a list of mails in one category. On success it raises
 * ServerDeleteMailEvent, carrying the same ids and category that were put into the request.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class DeleteMailCommand : ClientServerCommand<DeleteMailRequest, DeleteMailResponse>
    {
        /// <summary>
        /// The ids and category are kept on Request, so ProcessResponse can read them back without
        /// storing them in separate fields.
        /// </summary>
        public DeleteMailCommand(List<string> mailIds, Category mailCategory) : base((int)GameCommands.DeleteMail)
        {
            Request.MailId = mailIds;
            Request.Category = mailCategory;
        }

        public override void ProcessResponse(DeleteMailResponse response)
        {
            // Only the Error field of the response is checked. The event is built from the
            // request's own values, so it reports exactly what was asked for, not anything the
            // server sends back.
            if (response.Error== null)
                EventsManager.SendEvent(new ServerDeleteMailEvent().Set(Request.MailId, Request.Category));
            else
                throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
