/*
 * Queries the player's active buffs, wraps each one for the client and broadcasts the list; an
 * error reply opens the error dialog and throws.
 */
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public sealed class PlayerActiveBuffQueryCommand : ClientServerCommand<PlayerActiveBuffQueryRequest, PlayerActiveBuffQueryResponse>
	{
		public PlayerActiveBuffQueryCommand() : base((int)GameCommands.PlayerActiveBuffQuery) {}

		public override void ProcessResponse(PlayerActiveBuffQueryResponse response)
		{
			if (response.Error == null)
			{
				// A successful reply with a null BuffList raises no event, so listeners keep
				// whatever buffs they last received.
				if (response.BuffList != null)
				{
					// Each server buff is wrapped in its own ActiveBuff, so the resulting list has
					// the server's order and length.
					List<Moonshots.Shared.IActiveBuff> result = response.BuffList.ConvertAll<Moonshots.Shared.IActiveBuff>(x => new ElroRia.Millennium.Buffs.ActiveBuff(x));

					EventsManager.SendEvent(new ServerActiveBuffsUpdatedEvent().Set(result));
				}
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse()
		{
			PlayerActiveBuffQueryResponse response = new PlayerActiveBuffQueryResponse();
			ProcessResponse(response);
		}
	}
}
