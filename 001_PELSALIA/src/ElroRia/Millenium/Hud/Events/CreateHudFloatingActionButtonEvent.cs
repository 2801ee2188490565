/*
 * A game event carrying the config of a floating action button for the HUD to create.
 */
using ElroRia.Millenium.Hud.Widgets.HudFloatingAction;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Events
{
    public class CreateHudFloatingActionButtonEvent : GameEvent
    {
        public FloatingActionButtonConfigBase ButtonConfig;
    }
}
