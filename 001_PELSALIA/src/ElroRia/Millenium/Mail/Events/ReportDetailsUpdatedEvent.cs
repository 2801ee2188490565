/*
 * Carries one IMailReportData in a public field; Set assigns it and returns this instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public class ReportDetailsUpdatedEvent : GameEvent
    {
        public IMailReportData MailReportData;

        public ReportDetailsUpdatedEvent Set(IMailReportData data)
        {
            this.MailReportData = data;
            return this;
        }
    }
}
