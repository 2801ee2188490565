/*
 * Quality tab button data: tier color, amount to show and a flag that toggles the recycle badge.
 */
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingQualityTabBarButtonParameters : ItemAndActionParameters
    {
        public ConsumableTierColors.TierColor Color;
        public long AmountToShow;
        public bool IsRecyclingActive;
    }
}
