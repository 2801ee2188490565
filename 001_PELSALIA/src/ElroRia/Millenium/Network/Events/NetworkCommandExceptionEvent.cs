/*
 * Carries a server ErrorMessage together with the id of the command it belongs to. Set fills both
 * and returns the event for chaining.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
    public class NetworkCommandExceptionEvent : GameEvent
    {
        public ErrorMessage ErrorMessage { get; private set; }
        public int CommandId { get; private set; }

        public NetworkCommandExceptionEvent Set(int commandId, ErrorMessage errorMessage)
        {
            CommandId = commandId;
            ErrorMessage = errorMessage;
            return this;
        }
    }
}
