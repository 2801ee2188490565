/*
 * Data for a chance entry: a tier color, the numeric chance and the text shown for it.
 */
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingChanceEntryParameters : WidgetParameters
    {
        public ConsumableTierColors.TierColor Color;
        public float Chance;
        public string ChanceText;
    }
}
