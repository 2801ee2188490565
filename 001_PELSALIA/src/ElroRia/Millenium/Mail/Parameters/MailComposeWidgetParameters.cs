/*
 * Widget parameters for composing mail, seeded with a MailPlayerData or a receiver string; each
 * Set overload fills one property, leaves the other as it was, and returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Parameters
{
    public class MailComposeWidgetParameters : WidgetParameters
    {
        public MailComposeWidgetParameters Set(MailPlayerData data)
        {
            Mail = data;
            return this;
        }
        
        public MailComposeWidgetParameters Set(string receiver)
        {
            Receiver = receiver;
            return this;
        }
        
        public MailPlayerData Mail { get; private set; }
        public string Receiver { get; private set; }
    }
}
