/*
 * Treats an inventory update notice purely as a trigger. Its contents are ignored, and a fresh
 * inventory request is sent to the server through the command sender.
 */
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class InventoryUpdateServerNotice : ServerNotice<InventoryUpdateNotice>
    {
        public InventoryUpdateServerNotice() : base(173)
        {

        }

        public override void ProcessNotice(InventoryUpdateNotice response)
        {
            Systems.Get<ElroRia.Moonshots.CoreNetwork.ISendCommand>().SendCommand(new UpdatePlayerInventoryCommand());  
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
