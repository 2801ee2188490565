/*
 * Broadcast by WorldInputsController; WorldInputController subclasses re-enable themselves on
 * receipt.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class WorldInputsEnabledEvent : GameEvent
    {
    }
}
