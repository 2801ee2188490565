/*
 * Mail categories: system, notice, report and player mail, numbered 0 to 3.
 */
namespace ElroRia.Millenium.Mail.Config
{
    public enum MailCategoryType
    {
        SystemMail = 0x0,
        NoticeMail = 0x1,
        ReportMail = 0x2,
        PlayerMail = 0x3,
    }
}
