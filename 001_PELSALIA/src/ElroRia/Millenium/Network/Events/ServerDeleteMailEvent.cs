using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     The event that sent when the server has sent that the mail in <see cref="MailIds"/> has deleted.
    /// </summary>
    public class ServerDeleteMailEvent : GameEvent
    {
        /// <summary>
        /// These are public fields, not get-only properties, so any listener can change them after
        /// the event is sent.
        /// </summary>
        public List<string> MailIds;
        public Category MailCategory;

        /// <summary>
        ///     Assigns the given information to this event.
        /// </summary>
        /// <param name="maildIds">Id of the deleted mail</param>
        /// <param name="mailCategory">Category of the deleted mail</param>
        public ServerDeleteMailEvent Set(List<string> maildIds, Category mailCategory)
        {
            MailIds = maildIds;
            MailCategory = mailCategory;
            return this;
        }
    }
}
