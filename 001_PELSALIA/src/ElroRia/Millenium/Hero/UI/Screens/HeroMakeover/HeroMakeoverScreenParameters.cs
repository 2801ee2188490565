/*
 * Tells the makeover screen which consumable to spend and whether it must be bought first. It can
 * be built with both values or with neither.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Screens.HeroMakeover
{
    public class HeroMakeoverScreenParameters : ScreenParameters
    {
        public int ConsumableId;
        public bool PurchaseAndUse;

        public HeroMakeoverScreenParameters(int consumableId, bool buyAndUse)
        {
            ConsumableId = consumableId;
            PurchaseAndUse = buyAndUse;
        }

        public HeroMakeoverScreenParameters()
        {
        }
    }
}
