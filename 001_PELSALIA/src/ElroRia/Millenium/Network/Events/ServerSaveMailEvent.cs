/*
 * Carries a list of mail data and a boolean State for a save-mail event from the server.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
    public class ServerSaveMailEvent : GameEvent
    {
        public List<MailData> MailData { get; private set; }
        public bool State { get; private set; }

        /// <summary>
        /// Stores the list reference and the flag unchanged and returns this for chaining.
        /// </summary>
        public ServerSaveMailEvent Set(List<MailData> mails, bool state)
        {
            MailData = mails;
            State = state;
            return this;
        }
    }
}
