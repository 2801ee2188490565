/*
 * Defines two events: a query event carrying a player id, and an updated event carrying a
 * WorldMapPlayerInfo. Each exposes its value only through Set, which returns the event for
 * chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class WorldMapPlayerInfoQueryEvent : GameEvent
    {
        public long PlayerId { get; private set; }
        public WorldMapPlayerInfoQueryEvent Set(long playerId)
        {
            PlayerId = playerId;
            return this;
        }
    }

    public class WorldMapPlayerInfoUpdatedEvent : GameEvent
    {
        public WorldMapPlayerInfo WorldMapPlayerInfo { get; private set; }

        public WorldMapPlayerInfoUpdatedEvent Set(WorldMapPlayerInfo worldMapPlayerInfo)
        {
            this.WorldMapPlayerInfo = worldMapPlayerInfo;
            return this;
        }
    }
}
