/*
 * GameEvent subclass with no data; listeners react only to its type being sent.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.Canvas.Events
{
    public class CanvasInputsDisabledEvent : GameEvent
    {
    }
}
