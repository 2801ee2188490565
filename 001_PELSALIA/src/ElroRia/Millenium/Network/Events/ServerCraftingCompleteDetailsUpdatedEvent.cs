using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Millenium.Mail;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    /// An event that is dispatched as a response to an request command to update a crafting complete mail's details.
    /// </summary>
    public sealed class ServerCraftingCompleteDetailsUpdatedEvent : ServerMailDetailsUpdatedEvent
    {
        public Equipment Details { get; private set; }

        /// <summary>
        /// The base Set stores the mail data; Details holds the crafted equipment.
        /// </summary>
        public ServerCraftingCompleteDetailsUpdatedEvent Set(Equipment data, MailData mailData)
        {
            Set(mailData);
            Details = data;
            return this;
        }
    }
}
