/*
 * Carries one MailPlayerData in a public field; Set assigns it and returns this instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public class PlayerMailDetailsUpdatedEvent : GameEvent
    {
        public MailPlayerData MailData;

        public PlayerMailDetailsUpdatedEvent Set(MailPlayerData data)
        {
            this.MailData = data;
            return this;
        }
    }
}
