/*
 * Widget parameters for one mail message entry: the protobuf message, the player mail data and a
 * short-format flag that defaults to true.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Parameters
{
    public sealed class MailMessageEntryParameters : WidgetParameters
    {
        public MailMessageEntryParameters()
        {
            
        }

        public MailMessage Message;
        public MailPlayerData Mail;
        public bool IsShortFormat = true;
    }
}
