using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// An event that is sent when the server has sent an update about the inventory.
    /// </summary>
    public sealed class ServerInventoryUpdatedEvent : GameEvent
    {
        public List<ValueStat> ConsumableInventory { get; private set; }

        /// <summary>
        /// Sets the needed information for this event.
        /// </summary>
        /// <param name="consumableInventory">Information about player's consumable item inventory </param>
        public ServerInventoryUpdatedEvent Set(List<ValueStat> consumableInventory)
        {
            ConsumableInventory = consumableInventory;
            return this;
        }

        /// <summary>
        /// Sets the needed information for this event.
        /// </summary>
        /// <param name="consumableInventory">Information about player's consumable item inventory </param>
        public ServerInventoryUpdatedEvent Set(List<Quantity> consumableInventory)
        {
            ConsumableInventory = new List<ValueStat>();
            for(int i = 0; i < consumableInventory.Count; i++)
            {
                ConsumableInventory.Add(new ValueStat(consumableInventory[i]));
            }
            return this;
        }
    }
}
