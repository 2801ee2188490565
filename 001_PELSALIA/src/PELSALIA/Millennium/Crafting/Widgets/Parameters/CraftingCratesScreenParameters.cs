/*
 * Crates screen parameters holding one category id, which defaults to -1.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingCratesScreenParameters : ScreenParameters
    {
        public int SelectedCategoryId = -1;
    }
}
