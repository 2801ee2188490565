/*
 * Carries the alliance store stock to listeners after a server update. Set keeps the passed
 * dictionary reference, so listeners hold the same map that InventorySystem later clears or
 * rebuilds.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Moonshots.Millenium.Inventory.Events {
	public class AllianceStoreUpdatedEvent : GameEvent {
        public Dictionary<int, ValueStat> AllianceStoreInventory { get; private set; }

        public AllianceStoreUpdatedEvent Set(Dictionary<int, ValueStat> allianceStoreInventory) {
            AllianceStoreInventory = allianceStoreInventory;
            return this;
        }
    }
} // ElroRia.Moonshots.Millenium.Inventory.Events
