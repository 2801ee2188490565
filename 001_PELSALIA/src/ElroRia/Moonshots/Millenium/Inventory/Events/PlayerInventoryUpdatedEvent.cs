/*
 * Carries the player's consumable inventory after a server update. Set keeps the dictionary
 * reference, so later changes made by InventorySystem show through it.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Balancing.Metadata;

namespace ElroRia.Moonshots.Millenium.Inventory.Events {
	public sealed class PlayerInventoryUpdatedEvent : GameEvent {
        public Dictionary<int, ValueStat> ConsumableInventory { get; private set; }

        public PlayerInventoryUpdatedEvent Set(Dictionary<int, ValueStat> consumables) {
            ConsumableInventory = consumables;
            return this;
        }
    }
} // ElroRia.Moonshots.Millenium.Inventory.Events
