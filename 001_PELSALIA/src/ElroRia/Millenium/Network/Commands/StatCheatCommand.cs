/*
 * Sends a set of stat values to the server for the current account's base, then applies the stats
 * the server returns through a stats updated event.
 */
using Com.Elroria.Millennium.Protobuf.Building;

using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using PELSALIA.Millennium;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	// Send Stat Cheat Command
	public sealed class StatCheatCommand : ClientServerCommand<StatCheatRequest, StatCheatResponse>
	{
		// Constructor
		public StatCheatCommand(Dictionary<long, double> statsToChange) : base((int)GameCommands.StatCheat)
		{
			// The base id is read from AccountSystem when the command is built, not when it is
			// sent.
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;

			Request.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			foreach (long key in statsToChange.Keys)
			{
				// Each dictionary key is cast from long to int to become the stat id, and its
				// value becomes the stat's current value. For example, {12: 500.0} gives StatId 12
				// and CurrentValue 500.
				Request.StatList.Add(new Com.Elroria.Millennium.Protobuf.Commons.Stat
				{
					StatId = (int)key,
					CurrentValue = statsToChange[key]
				});
			}
		}

		// ProcessResponse
		public override void ProcessResponse(StatCheatResponse response)
		{
			if (response.Error == null)
			{
				EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
			}
			else
			{
				// Failure is only logged with its error code: no dialog is shown and nothing is
				// thrown.
				UnityEngine.Debug.Log(string.Format("StatCheatCommand : Failed : {0}", response.Error.Code));
			}
		}

		// ProcessMockResponse
		public override void ProcessMockResponse()
		{
			// The mock echoes the requested stats back as a successful response and runs the
			// normal handler, so offline the client ends up with exactly the values it asked for.
			StatCheatResponse response = new StatCheatResponse
			{
				StatList = Request.StatList,
				Error = null
			};

			ProcessResponse(response);
		}
	}
}
