using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{
    /// <summary>
    /// A wrapper event for the response of the used materia crate command.
    /// </summary>
	public sealed class ServerMaterialCrateUsedEvent : GameEvent
	{
        public Quantity UsedItems { get; private set; }
        public List<Quantity> Materials { get; private set; }

        /// <summary>
        /// Sets the needed information for the event to be send.
        /// </summary>
        /// <param name="usedItems">Information about items that were removed from inventory</param>
        /// <param name="materials">Information about materials was that received</param>
        public ServerMaterialCrateUsedEvent Set(Quantity usedItems, List<Quantity> materials)
		{
            UsedItems = usedItems;
            Materials = materials;
            return this;
		}
    }
}
