/*
 * Event carrying a list of slot-group ints; Set stores the list and returns the same instance.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    class ServerSlotsUpdatedEvent : ElroRia.Moonshots.Shared.GameEvent
    {
        public List<int> SlotsGroupsData { get; private set; }

        public ServerSlotsUpdatedEvent Set(List<int> slotsGroupsData)
        {
            SlotsGroupsData = slotsGroupsData;
            return this;
        }
    }
}
