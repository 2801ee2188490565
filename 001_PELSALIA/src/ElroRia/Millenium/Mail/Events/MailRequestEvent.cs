/*
 * Base for requests that target mail ids in one category; subclass Set methods call the protected
 * SetArgs, which stores both values and returns the base type.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public abstract class MailRequestEvent : GameEvent
	{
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

		protected MailRequestEvent()
		{
		}

		protected MailRequestEvent SetArgs(List<string> mailIds, Category mailCategory)
		{
			MailIds = mailIds;
			MailCategory = mailCategory;
			return this;
		}
	}
}
