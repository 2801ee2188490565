/*
 * Abstract base for mail-detail events that holds the shared MailData.
 */
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
	public abstract class ServerMailDetailsUpdatedEvent : GameEvent
	{
		public MailData MailData { get; private set; }

		/// <summary>
		/// Protected, so only derived events fill MailData.
		/// </summary>
		protected ServerMailDetailsUpdatedEvent Set(MailData mail)
		{
			MailData = mail;
			return this;
		}
	}
}
