/*
 * Broadcast by WorldInputsController; WorldInputController subclasses disable themselves on
 * receipt.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldInputsDisabledEvent : GameEvent
    {
    }
}
