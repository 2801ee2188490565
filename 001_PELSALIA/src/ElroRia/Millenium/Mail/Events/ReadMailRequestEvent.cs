/*
 * Request naming mails by id and category; Set forwards both to the base SetArgs and returns this
 * instance for chaining.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public sealed class ReadMailRequestEvent : MailRequestEvent
	{
		public ReadMailRequestEvent()
		{
		}

		public ReadMailRequestEvent Set(List<string> mailIds, Category mailCategory)
		{
			SetArgs(mailIds, mailCategory);
			return this;
		}
	}
}
