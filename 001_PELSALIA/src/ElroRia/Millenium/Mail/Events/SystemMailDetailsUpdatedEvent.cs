/*
 * Event carrying one system inbox mail's data, which Set fills in after construction.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
    public class SystemMailDetailsUpdatedEvent : GameEvent
    {
        public MailSystemInboxData MailSystemData;

        public SystemMailDetailsUpdatedEvent()
        {
        }

        public SystemMailDetailsUpdatedEvent Set(MailSystemInboxData data)
        {
            MailSystemData = data;
            // Returning this lets construction and Set be chained in one expression.
            return this;
        }
    }
}
