/*
 * A game event carrying the config of a floating action button to update on the HUD.
 */
using ElroRia.Millenium.Hud.Widgets.HudFloatingAction;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Events
{
    public class UpdateHudFloatingActionButtonEvent : GameEvent
    {
      public FloatingActionButtonConfigBase ButtonConfig;
    }
}
