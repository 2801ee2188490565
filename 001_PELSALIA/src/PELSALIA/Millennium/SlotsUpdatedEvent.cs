/*
 * Event carrying the set of locked slot ids and whether it was raised during game start-up; Set
 * fills both and returns the instance.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    class SlotsUpdatedEvent : ElroRia.Moonshots.Shared.GameEvent
    {
        public HashSet<int> SlotsLocked { get; private set; }
        public bool IsGameStartingUp { get; private set; }

        public SlotsUpdatedEvent Set(HashSet<int> slotsLocked, bool isGameStartUp)
        {
            SlotsLocked = slotsLocked;
            IsGameStartingUp = isGameStartUp;
            return this;
        }
    }
}
