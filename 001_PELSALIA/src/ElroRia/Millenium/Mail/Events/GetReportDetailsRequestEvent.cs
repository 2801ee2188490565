/*
 * Request for the details of one report mail, carrying both the mail and its ReportType; Set
 * assigns the two together and returns this instance for chaining.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public sealed class GetReportDetailsRequestEvent : GameEvent
	{
		public MailData MailData
		{
			get;
			private set;
		}

		public ReportType ReportType
		{
			get;
			private set;
		}

		public GetReportDetailsRequestEvent()
		{
		}

		public GetReportDetailsRequestEvent Set(MailData mailData, ReportType reportType)
		{
			MailData = mailData;
			ReportType = reportType;
			return this;
		}
	}
}
