/*
 * Slot content for a tier entry, created with an empty parameters object.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Widgets.Inventory
{
    public class UnitInventoryTierEntrySlotContent : SlotContent
    {
        public UnitInventoryTierEntryParameters Parameters = new UnitInventoryTierEntryParameters();
    }
}
