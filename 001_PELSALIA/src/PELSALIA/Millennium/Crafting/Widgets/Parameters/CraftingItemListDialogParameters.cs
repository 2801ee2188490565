/*
 * Dialog data with a Quantity list and an Equipment list; both start null unless the caller sets
 * them.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingItemListDialogParameters : DialogParameters
    {
        public List<Quantity> Items;
        public List<Equipment> EquipmentItems;
    }
}
