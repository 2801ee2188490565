/*
 * Spends a probe from a base to reveal the object on a chosen world map tile. On success it raises
 * four events in order: the revealed object, a null-payload ProspectingObjectsUpdatedEvent, the
 * changed stats, and the updated inventory list. On failure it shows an error dialog and throws a
 * CommandException carrying MessageId. The mock path does nothing.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class RevealScannedObjectCommand :
		ClientServerCommand<RevealScannedObjectRequest, RevealScannedObjectResponse> {
		public RevealScannedObjectCommand(long baseId, WorldMapCoordinates tileToProbe, int probeWodId) : base((int)GameCommands.RevealScannedObject) {
			Request.BaseId = baseId;
			Request.PositionToReveal = tileToProbe;
			// ProbeWodId is passed through unchanged, and the constructor does no checks on any of
			// the three values.
			Request.ProbeWodId = probeWodId;
		}

		public override void ProcessMockResponse() {
		}

		public override void ProcessResponse(RevealScannedObjectResponse response) {
			if (response.Error == null) {
				EventsManager.SendEvent(new ServerRevealedScannedObjectEvent().Set(response.WorldMapObject));
				EventsManager.SendEvent<ProspectingObjectsUpdatedEvent>(null);
				EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
				EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.InventoryList));
			}
			else {
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
