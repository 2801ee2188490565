/*
 * Screen parameters for a blueprint detail screen, carrying a single equipment level id.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingEquipmentBlueprintDetailScreenParameters : ScreenParameters
    {
        public int EquipmentLevelId;
    }
}
