/*
 * Report data for a vein loot mail that always claims details and exposes a single-item list with
 * the reward's WodId and amount from ShortData plus a localized number text, built lazily and
 * cached on first access.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using PELSALIA.Millennium;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail
{
	public sealed class MailVeinLootReportData : MailReportData<string>
	{
		private List<object> _items;

		public override bool HasDetails
		{
			get
			{
				return true;
			}
		}

		public override List<object> ItemsList
		{
			get
			{
				// Built on first access only, so ShortData is read once and later calls return the
				// same list instance.
				if (_items == null)
				{
					_items = new List<object>();
					string numberText = Systems.Get<LocalizationSystem>().Number(ShortData.Amount);
					_items.Add(new OneTimeRewardEntryParameters().Set(ShortData.WodId, ShortData.Amount, numberText));
				}
				return _items;
			}
		}

		public MailVeinLootReportData(ReportMail mailData, Category category)
			: base(mailData, category)
		{
		}
	}
}
