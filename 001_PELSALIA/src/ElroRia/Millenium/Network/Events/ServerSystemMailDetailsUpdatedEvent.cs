/*
 * System-mail variant of the mail-detail event that adds a SystemMailItem to the base MailData.
 */
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
	public sealed class ServerSystemMailDetailsUpdatedEvent : ServerMailDetailsUpdatedEvent
	{
		public SystemMailItem Details { get; private set; }

		public ServerSystemMailDetailsUpdatedEvent Set(SystemMailItem data, MailData mail)
		{
			// The base call and the Details assignment write different properties, so their order
			// has no effect.
			Set(mail);
			Details = data;

			return this;
		}
	}
}
