/*
 * Game event describing a widget to spawn in a slot given by a string guid, with optional
 * parameters and prefab.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class SpawnHudFloatingActionWidgetEvent : GameEvent
	{
		public string SlotGuid { get; private set; }
		public FloatingActionWidgetParameters Parameters { get; private set; }
        public Widget Prefab { get; private set; }

		/// <summary>
		/// Parameters and prefab default to null. Set overwrites all three properties on every
		/// call, so reusing an instance without passing them clears values set earlier.
		/// </summary>
		public SpawnHudFloatingActionWidgetEvent Set(string slotGuid, FloatingActionWidgetParameters parameters = null, Widget prefab = null)
		{
			SlotGuid = slotGuid;
			Parameters = parameters;
            Prefab = prefab;
			return this;
		}
	}
}
