/*
 * Game event holding a slot guid and new widget parameters. Set overwrites both on each call and
 * returns the same instance, so it can be filled and sent in a single expression.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class UpdateHudFloatingActionWidgetEvent : GameEvent
	{
		public string SlotGuid { get; private set; }
		public FloatingActionWidgetParameters Parameters { get; private set; }

		public UpdateHudFloatingActionWidgetEvent Set(string slotGuid, FloatingActionWidgetParameters parameters)
		{
			SlotGuid = slotGuid;
			Parameters = parameters;
			return this;
		}
	}
}
