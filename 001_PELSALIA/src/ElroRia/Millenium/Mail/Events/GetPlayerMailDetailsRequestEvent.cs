/*
 * Request for the details of one player mail; Set records the MailData and returns this instance
 * for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public sealed class GetPlayerMailDetailsRequestEvent : GameEvent
	{
		public MailData MailData
		{
			get;
			private set;
		}

		public GetPlayerMailDetailsRequestEvent()
		{
		}

		public GetPlayerMailDetailsRequestEvent Set(MailData mailData)
		{
			MailData = mailData;
			return this;
		}
	}
}
