/*
 * Carries the hero model currently shown on the makeover screen and a callback that receives each
 * model id the player picks.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Hero.UI.Screens.HeroMakeover
{
    public class HeroMakeoverContentParameters : WidgetParameters
    {
        public int CurrentModel;
        public Action<int> ModelSelected;
    }
}
