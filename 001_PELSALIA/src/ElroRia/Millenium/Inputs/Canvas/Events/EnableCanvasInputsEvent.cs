/*
 * Empty GameEvent subclass; receiving this type is the whole message.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.Canvas.Events
{
    public class EnableCanvasInputsEvent : GameEvent
    {
    }
}
