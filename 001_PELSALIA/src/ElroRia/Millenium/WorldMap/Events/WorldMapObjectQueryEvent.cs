using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.WorldMap.Events
{
    /// <summary>
    /// Public fields rather than properties, so they stay writable after Set.
    /// </summary>
    public class WorldMapObjectQueryEvent : GameEvent
    {
        public List<long> WorldMapObjectIds;
        /// <summary>
        /// These flags decide which extra data the query asks for along with the objects; a caller
        /// that names none (the reinforce dialog, the march set-up) reads both from the answer.
        /// </summary>
        public bool ShouldIndicateIfEntitiesAreUnderAttack;
        public bool ShouldQueryTroopCapacity;

        public WorldMapObjectQueryEvent Set(List<long> worldMapObjectIds, bool shouldIndicateIfEntitiesAreUnderAttack = true, bool shouldQueryTroopCapacity = true)
        {
            WorldMapObjectIds = worldMapObjectIds;
            ShouldIndicateIfEntitiesAreUnderAttack = shouldIndicateIfEntitiesAreUnderAttack;
            ShouldQueryTroopCapacity = shouldQueryTroopCapacity;
            return this;
        }
    }
}
