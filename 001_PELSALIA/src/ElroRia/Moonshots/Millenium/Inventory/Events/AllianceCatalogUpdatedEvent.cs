/*
 * Carries a dictionary from int keys to lists of long values; Set stores the reference as given,
 * so later changes to that dictionary show through the event.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Inventory.Events
{
    public class AllianceCatalogUpdatedEvent : GameEvent
    {
        public Dictionary<int, List<long>> AllianceCatalogWishInventory { get; private set; }

        public AllianceCatalogUpdatedEvent Set(Dictionary<int, List<long>> allianceCatalogWishInventory)
        {
            AllianceCatalogWishInventory = allianceCatalogWishInventory;
            return this;
        }
    }
}
