/*
 * Material list bar data holding one selected material id, set through a fluent Set that returns
 * the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingMaterialListBarWidgetParameters : WidgetParameters
    {
        public int SelectedMaterialId;

        public CraftingMaterialListBarWidgetParameters Set(int selectedMaterialId)
        {
            SelectedMaterialId = selectedMaterialId;
            return this;
        }
    }
}
