/*
 * Asks the server for the crafting-complete report of one mail, which is sent by its MailId. On
 * success it raises an event that carries the returned equipment along with the original mail
 * data.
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
    public sealed class GetCraftingCompleteDetailsCommand : ClientServerCommand<GetCraftingCompleteReportRequest, GetCraftingCompleteReportResponse>
    {
        /// <summary>
        /// The caller's MailData is held here because the response has no mail of its own.
        /// ProcessResponse attaches this object to the details event.
        /// </summary>
        private MailData _savedMailData;
        
        public GetCraftingCompleteDetailsCommand(MailData mail) : base((int)GameCommands.GetCraftingCompleteDetails)
        {
            _savedMailData = mail;
            Request.MailId = mail.MailId;
        }
        
        public override void ProcessResponse(GetCraftingCompleteReportResponse response)
        {
            // Only the response's Equipment field is forwarded, paired with the saved mail. Any
            // error is thrown instead.
            if (response.Error== null)
                EventsManager.SendEvent(new ServerCraftingCompleteDetailsUpdatedEvent().Set(response.Equipment, _savedMailData));
            else
                throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
