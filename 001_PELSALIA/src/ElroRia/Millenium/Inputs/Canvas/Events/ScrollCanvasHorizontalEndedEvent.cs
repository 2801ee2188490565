/*
 * GameEvent subclass without fields; its type alone is what listeners receive.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.Canvas.Events
{
    public class ScrollCanvasHorizontalEndedEvent : GameEvent
    {
    }
}
