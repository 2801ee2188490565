/*
 * Requests a deep scan for the player's current base and spreads the result over three server
 * events: prospecting timers and cost, the scannable world map objects, and the changed stats. The
 * base id is read from AccountSystem when the command is constructed, not when it is sent. The
 * mock path does nothing.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class DeepScanCommand : ClientServerCommand<DeepScanRequest, DeepScanResponse> {
		public DeepScanCommand() : base((int)GameCommands.DeepScan) {
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
		}

		public override void ProcessMockResponse() {
		}

		public override void ProcessResponse(DeepScanResponse response) {
			if (response.Error == null) {
				EventsManager.SendEvent(new ServerProspectingUpdateEvent()
					.Set(response.SecondsUntilNextRenewal, response.NextScanCost, response.SecondsUntilNextFreeScan));
				EventsManager.SendEvent(new ServerScanableWorldmapObjectsUpdatedEvent().Set(response.WorldMapObject));
				// StatList is converted with ToValueStatList before it goes into the stats event.
				EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
			}
			else {
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
