using ElroRia.Millenium.Scripts.Network;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     Sent when the configured number of reconnection attempts has been exceeded in <see cref="SessionProvider"/>
    /// </summary>
    public sealed class NetworkReconnectionFailedEvent : GameEvent {}
}
