/*
 * Asks the server to set a characteristic's research to a given level in the current base. On
 * success no data is read from the reply; a payload-free ResearchQueryEvent is sent instead. An
 * error opens a dialog and throws.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.Research.Data;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millennium;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Research.Commands
{
	public class ResearchToLevelCheatCommand : ClientServerCommand<Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatRequest,Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse>
	{
		public ResearchToLevelCheatCommand(int characteristicWodId, int level) : base((int)GameCommands.ResearchToLevelCheat)
		{
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
			Request.CharacteristicWodId = characteristicWodId;
			Request.Level = level;
		}

		public override void ProcessResponse(Com.Elroria.Millennium.Protobuf.Research.ResearchToLevelCheatResponse response)
		{
			if(response.Error==null)
			{
				// The response body is ignored here, so listeners of ResearchQueryEvent receive no
				// data from this reply.
				EventsManager.SendEvent(new ResearchQueryEvent());
			} else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse()
		{
		}
	}
}
