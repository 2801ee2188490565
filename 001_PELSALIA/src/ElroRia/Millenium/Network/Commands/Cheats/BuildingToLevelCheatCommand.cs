/*
 * Asks the server to set a building in a given base to the building level named by a wod id.
 * Success sends a player base query event so the UI reloads the base. Failure opens an error
 * dialog, which also receives the requested wod id, and then throws.
 */
using Com.Elroria.Millennium.Protobuf.Building;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.PlayerBase.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Cheats
{
	public class BuildingToLevelCheatCommand : ClientServerCommand<BuildingToLevelCheatRequest, BuildingToLevelCheatResponse>
	{
		public BuildingToLevelCheatCommand(long baseId, int wodId) : base((int)GameCommands.BuildingToLevelCheat)
		{
			Request.BaseId = baseId;
			Request.BuildingLevelWodId = wodId;
		}

		
		public override void ProcessResponse(BuildingToLevelCheatResponse response)
		{
			if (response.Error == null)
			{
				// Force trigger query for a new player base to update the UI
				EventsManager.SendEvent<PlayerBaseQueryEvent>(null);
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error, Request.BuildingLevelWodId);
				throw new CommandException(response.Error, MessageId);
			}
		}

		
		public override void ProcessMockResponse()
		{
		}
	}
}
