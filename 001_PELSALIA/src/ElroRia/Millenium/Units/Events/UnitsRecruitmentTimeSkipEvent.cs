/*
 * Game event for skipping time on one recruitment task. It carries the consumables to use, a
 * hard-currency flag, a flag named BuyAndUse and the task id; Set assigns all four.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
	public class UnitsRecruitmentTimeSkipEvent : GameEvent
	{
		public UnitsRecruitmentTimeSkipEvent()
		{
		}

		public List<QuantityItemWod> ConsumablesToUse { get; private set; }
		public bool UseHardCurrency { get; private set; }
		public bool BuyAndUse { get; private set; }
		
		public long TaskId { get; private set; }

		/// <summary>
		/// As in the trap time-skip event, the task id is the first parameter here although its
		/// property is declared last.
		/// </summary>
		public UnitsRecruitmentTimeSkipEvent Set(long taskId, List<QuantityItemWod> consumablesToUse, bool useHardCurrency, bool buyAndUse)
		{
			ConsumablesToUse = consumablesToUse;
			UseHardCurrency = useHardCurrency;
			BuyAndUse = buyAndUse;
			TaskId = taskId;
			return this;
		}
	}
}
