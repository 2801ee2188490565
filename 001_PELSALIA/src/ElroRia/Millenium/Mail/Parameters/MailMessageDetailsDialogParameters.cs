/*
 * Dialog parameters for mail message details, holding the protobuf message and the player mail
 * data as public fields that are set after construction.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Parameters
{
    public class MailMessageDetailsDialogParameters : DialogParameters
    {
        public MailMessageDetailsDialogParameters()
        {
            
        }
        
        public MailMessage Message;
        public MailPlayerData Mail;
    }
}
