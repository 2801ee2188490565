/*
 * Carries a list of equipment ids. Set stores the caller's list reference and returns the event
 * for chaining.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Millenium.Events
{
    public sealed class ServerHeroEquipmentUpdatedEvent : GameEvent
    {
        public List<long> Equipment { get; private set; }

        public ServerHeroEquipmentUpdatedEvent Set(List<long> equipment)
        {
            Equipment = equipment;
            return this;
        }
    }
}
