/*
 * Game event holding a slot guid string and a visibility flag. Set overwrites both and returns the
 * same instance for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class SetHudFloatingActionWidgetVisibleEvent : GameEvent
	{
		public string SlotGuid { get; private set; }
		public bool Visible { get; private set; }

		public SetHudFloatingActionWidgetVisibleEvent Set(string slotGuid, bool visible)
		{
			this.SlotGuid = slotGuid;
			this.Visible = visible;
			return this;
		}
	}
}
