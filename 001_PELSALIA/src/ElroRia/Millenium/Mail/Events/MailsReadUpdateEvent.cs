/*
 * Carries mail ids, their category and an unread count; Set fills all three and returns this
 * instance, though UnreadCount is a public field that can also be written directly.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public class MailsReadUpdateEvent : GameEvent
	{
		public int UnreadCount;

		public List<string> MailIds
		{
			get;
			private set;
		}

		public Category MailCategory
		{
			get;
			private set;
		}

		public MailsReadUpdateEvent()
		{
		}

		public MailsReadUpdateEvent Set(List<string> mails, Category mailCategory, int unreadCount)
		{
			MailIds = mails;
			MailCategory = mailCategory;
			UnreadCount = unreadCount;
			return this;
		}
	}
}
