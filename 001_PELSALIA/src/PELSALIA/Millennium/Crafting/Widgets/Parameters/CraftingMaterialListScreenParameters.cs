/*
 * Material list screen parameters: family id and item id, both defaulting to -1.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingMaterialListScreenParameters : ScreenParameters
    {
        public int SelectedFamilyWodId = -1;
        public int SelectedItemId = -1;
    }
}
