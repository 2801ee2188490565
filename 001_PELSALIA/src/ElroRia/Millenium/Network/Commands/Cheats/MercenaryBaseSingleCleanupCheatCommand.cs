/*
 * Sends a request with no fields to clean up a single mercenary base on the server. The response
 * and mock handlers are both empty, so nothing on the client changes when the command completes.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;

using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Cheats
{
	public class MercenaryBaseSingleCleanupCheatCommand : ClientServerCommand<MercenaryBaseSingleCleanupCheatRequest, MercenaryBaseSingleCleanupCheatResponse>
	{
		
		public MercenaryBaseSingleCleanupCheatCommand() : base((int)GameCommands.MercenaryBaseSingleCleanupCheat)
		{
			
		}

		public override void ProcessResponse(MercenaryBaseSingleCleanupCheatResponse response)
		{
		}

		
		public override void ProcessMockResponse()
		{

		}
	}
}
