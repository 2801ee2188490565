/*
 * Data for one equipment entry; Equipment and ItemClicked can only be set through the
 * constructors, while the display flags stay public fields, with stats and background shown by
 * default.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingEquipmentEntryParameters : WidgetParameters
    {
        /// <summary>
        /// Leaves Equipment null and ItemClicked unset.
        /// </summary>
        public CraftingEquipmentEntryParameters()
        {
            Equipment = null;
        }
        
        public CraftingEquipmentEntryParameters(Equipment equipment, Action<Equipment> itemClicked = null)
        {
            Equipment = equipment;
            ItemClicked = itemClicked;
        }

        public Equipment Equipment { get; private set; }
        public Action<Equipment> ItemClicked { get; private set; }
        public bool IsMoreSlots;
        public bool HasStats = true;
        public bool HasBackground = true;
    }
}
