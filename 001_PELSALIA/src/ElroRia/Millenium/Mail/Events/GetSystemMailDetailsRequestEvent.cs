/*
 * Request for the details of one system mail; Set records the MailData and returns this instance
 * for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public sealed class GetSystemMailDetailsRequestEvent : GameEvent
	{
		public MailData MailData
		{
			get;
			private set;
		}

		public GetSystemMailDetailsRequestEvent()
		{
		}

		public GetSystemMailDetailsRequestEvent Set(MailData mail)
		{
			MailData = mail;
			return this;
		}
	}
}
