/*
 * Carries a WodIdAsset for a building-slot scroll request; Set stores it and returns the instance
 * so it can be sent inline.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldScrollToBuildingSlotEvent : GameEvent
    {
        public WodIdAsset BuildingSlot { get; private set; }

        public WorldScrollToBuildingSlotEvent Set(WodIdAsset buildingSlot)
        {
            BuildingSlot = buildingSlot;
            return this;
        }
    }
}
