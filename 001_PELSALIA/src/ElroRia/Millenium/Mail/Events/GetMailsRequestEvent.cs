/*
 * Request for the mails of the given categories; Set stores the list reference itself and returns
 * this instance so calls can chain.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public sealed class GetMailsRequestEvent : GameEvent
	{
		public List<Category> Categories
		{
			get;
			private set;
		}

		public GetMailsRequestEvent()
		{
		}

		public GetMailsRequestEvent Set(List<Category> categories)
		{
			Categories = categories;
			return this;
		}
	}
}
