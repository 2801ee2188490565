/*
 * Event that carries a connection error; the error is fixed at construction and cannot be changed
 * afterwards.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Core.Net;

namespace ElroRia.Moonshots.CoreNetwork
{    public class ConnectionFailEvent : GameEvent
    {
        public ConnectionFailEvent(ConnectionError errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public ConnectionError ErrorMessage { get; private set; }
    }
}
