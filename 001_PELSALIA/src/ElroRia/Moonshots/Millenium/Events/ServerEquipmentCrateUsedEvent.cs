using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// A wrapper event for the response of the used Equipment crate command.
    /// </summary>
	public sealed class ServerEquipmentCrateUsedEvent : GameEvent
	{
        public Quantity UsedItems { get; private set; }
        public List<Equipment> Equipment { get; private set; }

		/// <summary>
		/// Sets the needed information for the event to be send.
		/// </summary>
		/// <param name="usedItems"> Information about items that were removed from inventory</param>
		/// <param name="equipment"> Information about equipment was that received</param>
		public ServerEquipmentCrateUsedEvent Set(Quantity usedItems, List<Equipment> equipment)
		{
            UsedItems = usedItems;
            Equipment = equipment;
            return this;
		}
    }
}
