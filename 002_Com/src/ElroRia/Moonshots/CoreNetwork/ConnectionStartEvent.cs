using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.CoreNetwork
{    public class ConnectionStartEvent : GameEvent
    {
    }
}
