/*
 * Equipment list screen parameters: a boolean flag plus four selection ids, each defaulting to -1;
 * SelectedItemId is a long.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingEquipmentListScreenParameters : ScreenParameters
    {
        public bool ShowByMaterial;
        public int SelectedMaterialWodId = -1;
        public int SelectedSetId = -1;
        public int SelectedSlotWodId = -1;
        public long SelectedItemId = -1;
    }
}
