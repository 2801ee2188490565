/*
 * Carries the live slot-id-to-building dictionary, stored by reference via Set, which returns the
 * event so it can be built and sent in one call.
 */
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{

    // ##### Buildings updated #####
    public sealed class BuildingsUpdatedEvent : GameEvent
    {
        public Dictionary<int, IBuilding> Buildings { get; private set; }

        public BuildingsUpdatedEvent Set(Dictionary<int, IBuilding> buildings)
        {
            Buildings = buildings;

            return this;
        }
    }
}
