/*
 * Sends an echo request with its message set to null. Neither response handler does anything, so
 * nothing happens after a response.
 */
using ElroRia.Moonshots.CoreNetwork;
using Com.Elroria.Millennium.Protobuf.Misc;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millennium.Network
{
    public sealed class EchoCommand : ClientServerCommand<EchoRequest, EchoResponse>
    {
        public EchoCommand() : base((int)GameCommands.Echo)
        {
            Request.Msg = null;
        }

        public override void ProcessResponse(EchoResponse response)
        {
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
