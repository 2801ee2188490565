/*
 * Data for an item image: tier color and icon, with interaction enabled by default.
 */
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingItemImageParameters : WidgetParameters
    {
        public ConsumableTierColors.TierColor Color;
        public string Icon;
        public bool IsInteractable = true;
    }
}
