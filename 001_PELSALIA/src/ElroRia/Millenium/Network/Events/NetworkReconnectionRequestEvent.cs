using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
    /// <summary>
    ///     Sent when network disconnected is signalized by the <see cref="ElroRia.Moonshots.CoreNetwork.Network.Client"/>
    /// </summary>
    public sealed class NetworkReconnectionRequestEvent : GameEvent {}
}
