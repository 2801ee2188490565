/*
 * Wraps an inbox mail: the constructor copies its id and received time, read state lives on the
 * underlying ShortData that IsRead reads back, and details are always available.
 */
using Com.Elroria.Millennium.Protobuf.Mail;

namespace ElroRia.Millenium.Mail
{
    public sealed class MailInboxData : MailData<InboxMail>
    {
        public MailInboxData(InboxMail mailData) : base(mailData, Category.Inbox)
        {
            MailId = ShortData.Id;
            ApplyDate(mailData.SecondsSinceReceived);
        }

        public override void Read()
        {
            ShortData.Read = true;
        }

        public override bool IsRead => ShortData.Read;

        public override bool HasDetails => true;
    }
}
