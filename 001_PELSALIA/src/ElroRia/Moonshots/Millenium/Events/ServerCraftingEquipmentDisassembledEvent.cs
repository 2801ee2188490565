/*
 * Holds the equipment id and the materials received from a disassemble response.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// A wrapper event for the response of the disassemble command.
    /// </summary>
    public sealed class ServerCraftingEquipmentDisassembledEvent : GameEvent
    {
        public List<Quantity> ReceivedMaterials { get; private set; }
        public long EquipmentId { get; private set; }

        /// <summary>
        /// The id comes first, then the materials. The list is stored as the same reference, not
        /// copied, and the event is returned for chaining.
        /// </summary>
        public ServerCraftingEquipmentDisassembledEvent Set(long equipmentId, List<Quantity> materials)
        {
            ReceivedMaterials = materials;
            EquipmentId = equipmentId;
            return this;
        }
    }
}
