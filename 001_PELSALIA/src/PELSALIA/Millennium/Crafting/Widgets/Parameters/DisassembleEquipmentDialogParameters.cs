/*
 * Dialog parameters that carry a single Equipment message, which starts null.
 */
using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class DisassembleEquipmentDialogParameters : DialogParameters
    {
        public Equipment Equipment;
    }
}
