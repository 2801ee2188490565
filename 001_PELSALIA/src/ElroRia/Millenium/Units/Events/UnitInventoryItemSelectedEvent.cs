/*
 * Game event carrying a unit id together with the Widget it was selected from, so a handler can
 * tell which screen raised it; Set fills both.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Events
{
	public class UnitInventoryItemSelectedEvent : GameEvent
	{
		public UnitInventoryItemSelectedEvent()
		{
		}

		public int UnitId { get; private set; }
		public Widget ScreenSource { get; private set; }

		public UnitInventoryItemSelectedEvent Set(int unitId, Widget screenSource)
		{
			UnitId = unitId;
			ScreenSource = screenSource;
			return this;
		}
	}
}
