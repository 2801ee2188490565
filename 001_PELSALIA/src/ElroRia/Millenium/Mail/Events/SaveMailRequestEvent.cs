/*
 * Request carrying MailData objects and a bool State; Set fills only these two, leaving the
 * inherited MailIds and MailCategory at their defaults, and returns this instance.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public sealed class SaveMailRequestEvent : MailRequestEvent
	{
		public List<MailData> Mails
		{
			get;
			private set;
		}

		public bool State
		{
			get;
			private set;
		}

		public SaveMailRequestEvent()
		{
		}

		public SaveMailRequestEvent Set(List<MailData> mailData, bool state)
		{
			Mails = mailData;
			State = state;
			return this;
		}
	}
}
