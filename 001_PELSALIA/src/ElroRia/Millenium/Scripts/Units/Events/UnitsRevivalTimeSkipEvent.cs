/*
 * Game event for skipping unit revival time. It holds the consumables to spend, a flag for paying
 * with hard currency, and a flag named BuyAndUse. Set assigns all three and returns this instance.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Units.Events
{
	public class UnitsRevivalTimeSkipEvent : GameEvent
	{
		public UnitsRevivalTimeSkipEvent()
		{
		}

		public List<QuantityItemWod> ConsumablesToUse { get; private set; }
		public bool UseHardCurrency { get; private set; }
		public bool BuyAndUse { get; private set; }

		public UnitsRevivalTimeSkipEvent Set(List<QuantityItemWod> consumablesToUse, bool useHardCurrency, bool buyAndUse)
		{
			ConsumablesToUse = consumablesToUse;
			UseHardCurrency = useHardCurrency;
			BuyAndUse = buyAndUse;
			return this;
		}
	}
}
