/*
 * Data-free GameEvent subclass; listeners distinguish it purely by its type.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.Canvas.Events
{
    public class ScrollCanvasHorizontalStartedEvent : GameEvent
    {
    }
}
