/*
 * Declares a game event that carries no data beyond its own type.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Events.Buttons
{
    public class ButtonClickedEvent : GameEvent
    {
        public ButtonClickedEvent() { }
    }
}
