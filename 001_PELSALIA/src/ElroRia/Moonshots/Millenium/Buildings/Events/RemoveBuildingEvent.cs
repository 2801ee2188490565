/*
 * Event for removing a building. Set resolves the slot id to the building through BuildingSystem
 * at the moment Set is called.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.Events
{
    public sealed class RemoveBuildingEvent : GameEvent
    {
        public IBuilding Building { get; private set; }

        public RemoveBuildingEvent Set(int buildingSlotId)
        {
            Building = Systems.Get<BuildingSystem>().GetBuilding_System(buildingSlotId);
            return this;
        }
    }
}
