/*
 * Asks for the scan timers and next scan cost of the player's current base and forwards them in a
 * ServerProspectingUpdateEvent. The base id comes from AccountSystem when the command is
 * constructed.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class ScanInfoQueryCommand : ClientServerCommand<ScanInfoQueryRequest, ScanInfoQueryResponse> {
		public ScanInfoQueryCommand() : base((int)GameCommands.ScanInfoQuery) {
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
		}

		public override void ProcessResponse(ScanInfoQueryResponse response) {
			if (response.Error == null) {
				EventsManager.SendEvent(new ServerProspectingUpdateEvent()
					.Set(response.SecondsUntilNextRenewal, response.NextScanCost, response.SecondsUntilNextFreeScan));
			}
			else {
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse() {
			// The mock builds a response with both timers at 0 and an empty cost list, then feeds
			// it through ProcessResponse. Mock mode therefore raises the same event as a real
			// reply.
			ScanInfoQueryResponse response = new ScanInfoQueryResponse() {
				SecondsUntilNextFreeScan = 0, 
				SecondsUntilNextRenewal = 0, 
				NextScanCost = new List<Quantity>()
			};

			this.ProcessResponse(response);
		}
	}
}
