/*
 * Runs a vein scan for the player's current base and reports the new prospecting timers, cost and
 * scannable world map objects through two events. The mock feeds an empty response through
 * ProcessResponse, so both events still fire, with empty lists.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class ScanVeinsCommand : ClientServerCommand<ScanVeinsRequest, ScanVeinsResponse> {
		public ScanVeinsCommand() : base((int)GameCommands.ScanVeins) {
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
		}
		
		public override void ProcessMockResponse() {
			ScanVeinsResponse response = new ScanVeinsResponse() {
				WorldMapObject = new List<WorldMapObject>(),
				NextScanCost = new List<Quantity>()
			};

			ProcessResponse(response);
		}

		public override void ProcessResponse(ScanVeinsResponse response) {
			if (response.Error == null) {
				// A successful response whose WorldMapObject list is null raises neither event,
				// not even the prospecting update, so the timers are not refreshed in that case.
				if(response.WorldMapObject != null) {
					EventsManager.SendEvent(new ServerProspectingUpdateEvent()
						.Set(response.SecondsUntilNextRenewal, response.NextScanCost, response.SecondsUntilNextFreeScan));
					EventsManager.SendEvent(new ServerScanableWorldmapObjectsUpdatedEvent().Set(response.WorldMapObject));
				}
			}
			else {
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
