/*
 * Game event carrying a unit id and an int amount queued for revival; Set assigns both and returns
 * this.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
	public class UnitQueuedForRevivalEvent : GameEvent
	{
		public UnitQueuedForRevivalEvent()
		{
		}

		public int UnitId { get; private set; }
		public int Amount { get; private set; }

		public UnitQueuedForRevivalEvent Set(int unitId, int amount)
		{
			UnitId = unitId;
			Amount = amount;
			return this;
		}
	}
}
