/*
 * Carries a list of MailData for one category; Set stores the list reference and the category and
 * returns this instance so creation and filling can chain.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public class MailsUpdatedEvent : GameEvent
	{
		public List<MailData> Mails
		{
			get;
			private set;
		}

		public Category MailCategory
		{
			get;
			private set;
		}

		public MailsUpdatedEvent()
		{
		}

		public MailsUpdatedEvent Set(List<MailData> mails, Category mailCategory)
		{
			Mails = mails;
			MailCategory = mailCategory;
			return this;
		}
	}
}
