/*
 * Game event for skipping trap construction time on one task. It holds the task id, the
 * consumables to spend, a hard-currency flag and a flag named BuyAndUse, all filled by Set, which
 * returns this.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Millenium.Units.Events
{
	public class TrapsConstructionTimeSkipEvent : GameEvent
	{
		public TrapsConstructionTimeSkipEvent()
		{
		}

		public List<QuantityItemWod> Consumables { get; private set; }
		public bool UseHardCurrency { get; private set; }
		public bool BuyAndUse { get; private set; }
		public long TaskId { get; private set; }

		/// <summary>
		/// Set takes the task id first, ahead of the consumables, even though the properties
		/// declare it last.
		/// </summary>
		public TrapsConstructionTimeSkipEvent Set(long taskId, List<QuantityItemWod> consumables, bool useHardCurrency, bool buyAndUse)
		{
			TaskId = taskId;
			Consumables = consumables;
			UseHardCurrency = useHardCurrency;
			BuyAndUse = buyAndUse;
			return this;
		}
	}
}
