/*
 * Screen parameters for composing mail, seeded with an existing MailData or a receiver string;
 * each Set overload fills one property, leaves the other as it was, and returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Parameters
{
    public class MailComposeScreenParameters : ScreenParameters
    {
        public MailComposeScreenParameters Set(MailData data)
        {
            Mail = data;
            return this;
        }
        
        public MailComposeScreenParameters Set(string receiver)
        {
            Receiver = receiver;
            return this;
        }
        
        public MailData Mail { get; private set; }
        public string Receiver { get; private set; }
    }
}
