/*
 * Request to delete mails: Set passes the mail ids and category to the base SetArgs and returns
 * this instance.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public sealed class DeleteMailRequestEvent : MailRequestEvent
	{
		public DeleteMailRequestEvent()
		{
		}

		public DeleteMailRequestEvent Set(List<string> mailIds, Category mailCategory)
		{
			SetArgs(mailIds, mailCategory);
			return this;
		}
	}
}
