/*
 * Request picked up by WorldInputsController, which takes a token on receipt.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class DisableWorldInputsEvent : GameEvent
    {
    }
}
