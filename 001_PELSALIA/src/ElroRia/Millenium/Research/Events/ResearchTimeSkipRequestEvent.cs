/*
 * Time-skip request fields; ResearchTask leaves Consumables null for a currency-only skip.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Research.Events
{
	public class ResearchTimeSkipRequestEvent : GameEvent
	{
		public long TaskId;
		public Dictionary<int, int> Consumables;
		public bool PurchaseAndUse;
		public bool UseHardCurrency;
	}
}
