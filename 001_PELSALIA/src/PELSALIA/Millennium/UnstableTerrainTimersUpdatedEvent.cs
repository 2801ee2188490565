/*
 * Event carrying two double times, StabilizeTime and RandomTeleportTime, whose unit is not fixed
 * here. Set assigns both and returns the event.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class UnstableTerrainTimersUpdatedEvent : GameEvent
    {
        public double StabilizeTime { get; private set; }
        public double RandomTeleportTime { get; private set; }

        public UnstableTerrainTimersUpdatedEvent Set(double stabilizeTime, double randomTeleportTime)
        {
            StabilizeTime = stabilizeTime;
            RandomTeleportTime = randomTeleportTime;
            return this;
        }
    }
}
