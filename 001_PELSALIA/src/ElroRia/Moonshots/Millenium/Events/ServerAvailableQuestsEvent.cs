/*
 * Carries no data; raising it is the whole signal.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{

    public sealed class ServerAvailableQuestsEvent : GameEvent
    {
        
    }
}
