/*
 * Carries the ids of mails and their category for a read-mail event from the server.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
    public class ServerReadMailEvent : GameEvent
    {
        /// <summary>
        /// These are public fields, so code outside Set can still reassign them.
        /// </summary>
        public List<string> MailIds;
        public Category MailCategory;

        public ServerReadMailEvent Set(List<string> maildIds, Category mailCategory)
        {
            MailIds = maildIds;
            MailCategory = mailCategory;
            return this;
        }
    }
}
