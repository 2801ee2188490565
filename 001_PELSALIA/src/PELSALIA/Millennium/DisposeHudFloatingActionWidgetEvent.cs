/*
 * Game event naming a slot by a string guid. Set stores it and returns the same instance so it can
 * be chained.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class DisposeHudFloatingActionWidgetEvent : GameEvent
    {
        public string SlotGuid { get; private set; }

        public DisposeHudFloatingActionWidgetEvent Set(string slotGuid)
        {
            SlotGuid = slotGuid;
            return this;
        }
    }
}
