/*
 * Payload-free GameEvent subclass; senders and listeners match on the type alone.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.Canvas.Events
{
    public class DisableCanvasInputsEvent : GameEvent
    {
    }
}
