/*
 * Requests the player's current stats and broadcasts them after converting them to IValueStat
 * values. An error reply opens the error dialog and then throws a CommandException with this
 * command's message id.
 */
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Network.Utils;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public sealed class UpdatePlayerStatsCommand : ClientServerCommand<PlayerStatsQueryRequest, PlayerStatsQueryResponse>
	{
		public UpdatePlayerStatsCommand() : base((int)GameCommands.UpdatePlayerStats) {}

		public override void ProcessResponse(PlayerStatsQueryResponse response)
		{
			if (response.Error == null)
			{
				EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
			}
			else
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
