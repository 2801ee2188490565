/*
 * Serializable slot holding the ProductionEntryParameters that a ProductionEntry spawns with. It
 * starts with an empty instance.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.GameResources.Widgets.Production
{
    [Serializable]
    public class ProductionEntrySlotContent : SlotContent
    {
        public ProductionEntryParameters Parameters = new ProductionEntryParameters();
    }
}
