/*
 * A game event naming the HUD floating action slot whose button is to be removed.
 */
using ElroRia.Millenium.Hud.Widgets.HudFloatingAction;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Events
{
    public class RemoveHudFloatingActionButtonEvent : GameEvent
    {
       public HudFloatingActionSlot Slot;
    }
}
