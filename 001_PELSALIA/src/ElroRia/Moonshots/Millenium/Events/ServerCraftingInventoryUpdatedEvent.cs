using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Equipment;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// An event that is sent when the server has sent an update about the player's crafting inventory.
    /// </summary>
    public sealed class ServerCraftingInventoryUpdatedEvent : GameEvent
    {
        public List<Quantity> Materials { get; private set; }
        public List<Equipment> Equipment { get; private set; }
        public InventoryType Type { get; private set; }

        /// <summary>
        /// Sets the needed information for this event.
        /// </summary>
        /// <param name="inventory">The type of inventory that was updated</param>
        /// <param name="materials">Information about player's material inventory</param>
        /// <param name="equipment">Information about player's equipment inventory</param>
        public ServerCraftingInventoryUpdatedEvent Set(InventoryType inventory, List<Quantity> materials, List<Equipment> equipment)
        {
            Materials = materials;
            Equipment = equipment;
            Type = inventory;
            return this;
        }
    }
}
