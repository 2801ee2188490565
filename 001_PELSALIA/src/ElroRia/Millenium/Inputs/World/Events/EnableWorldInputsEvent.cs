/*
 * Request picked up by WorldInputsController, which releases a token on receipt.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Inputs.World.Events
{
    public class EnableWorldInputsEvent : GameEvent
    {
    }
}
