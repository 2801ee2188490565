/*
 * Removes a batch of mails from saved storage on the server. On success it raises a delete event
 * for the Saved category with the sent ids, then ServerSaveMailEvent with the original MailData
 * list and false, the reverse of SaveMailCommand. A server error becomes a CommandException.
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
    public sealed class UnsaveMailCommand : ClientServerCommand<DeleteSavedMailRequest, DeleteSavedMailResponse>
    {
        /// <summary>
        /// Held for the second success event, which needs the full MailData objects rather than
        /// just the ids.
        /// </summary>
        private List<MailData> _savedMailData;

        public UnsaveMailCommand(List<MailData> mailData)
            : base((int)CommandId.DeleteSavedMail)
        {
            _savedMailData = mailData;
            
            // One id is copied per entry, in list order; an empty list sends an empty id list.
            Request.MailId = new List<string>();
            for (int i = 0; i < mailData.Count; ++i)
            {
                Request.MailId.Add(mailData[i].MailId);
            }
        }

        public override void ProcessResponse(DeleteSavedMailResponse response)
        {
            if (response.Error == null)
            {
                // The local MailCategory.Saved is cast to the protobuf Category, so both enums
                // must give Saved the same numeric value. The delete event is sent before the
                // save-flag event.
                Moonshots.Shared.EventsManager.SendEvent(new ServerDeleteMailEvent().Set(Request.MailId, (Com.Elroria.Millennium.Protobuf.Mail.Category)Mail.MailCategory.Saved));
                Moonshots.Shared.EventsManager.SendEvent(new ServerSaveMailEvent().Set(_savedMailData, false));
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
