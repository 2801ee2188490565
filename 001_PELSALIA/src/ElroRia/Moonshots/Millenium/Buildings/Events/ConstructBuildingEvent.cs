/*
 * Event requesting that a building be constructed in a slot. Slot and building ids are longs, and
 * IsInstant stays false unless Set is given true.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.Events
{
    public sealed class ConstructBuildingEvent : GameEvent
    {
        public long SlotId { get; private set; }
        public bool IsInstant { get; private set; }
        public long BuildingId { get; private set; }
        
        public ConstructBuildingEvent Set(long slotId, long buildingId, bool isInstant = false)
        {
            SlotId = slotId;
            BuildingId = buildingId;
            IsInstant = isInstant;
            return this;
        }
    }
}
