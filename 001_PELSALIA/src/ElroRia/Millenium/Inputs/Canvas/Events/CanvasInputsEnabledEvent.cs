/*
 * GameEvent subclass with no payload; only its type carries meaning to listeners.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.Canvas.Events
{
    public class CanvasInputsEnabledEvent : GameEvent
    {
    }
}
