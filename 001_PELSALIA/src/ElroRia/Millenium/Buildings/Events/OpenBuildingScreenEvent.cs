/*
 * Event carrying a building slot id and optional screen parameters. Set fills both on the same
 * instance and returns it so the call can be chained into a send.
 */
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Events
{
    public class OpenBuildingScreenEvent : GameEvent
    {
        public int BuildingSlotId { get; private set; }
        public BuildingScreenParameters Parameters { get; private set; }

        public OpenBuildingScreenEvent Set(int buildingSlotId, BuildingScreenParameters parameters = null)
        {
            BuildingSlotId = buildingSlotId;
            Parameters = parameters;
            return this;
        }
    }
}
