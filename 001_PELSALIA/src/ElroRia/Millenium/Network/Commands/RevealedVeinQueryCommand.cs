/*
 * Looks up a revealed vein by world map object id and raises ServerRevealedVeinQueryEvent with its
 * private and public data. The mock path does nothing.
 */
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class RevealedVeinQueryCommand :
		ClientServerCommand<RevealedVeinQueryRequest, RevealedVeinQueryResponse> {
		/// <summary>
		/// Stored so the event can name the object the data belongs to; the same value is also sent
		/// as Request.Id.
		/// </summary>
		private long _worldMapObjectId;
		
		public RevealedVeinQueryCommand(long worldMapObjectId): base((int)GameCommands.RevealedVeinQuery) {
			_worldMapObjectId = worldMapObjectId;
			Request.Id = worldMapObjectId;
		}

		public override void ProcessResponse(RevealedVeinQueryResponse response) {
			// Errors leave by throwing, so the event is raised only for successful responses.
			if (response.Error != null) {
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}

			EventsManager.SendEvent(new ServerRevealedVeinQueryEvent().Set(response.PrivateData, response.PublicData, _worldMapObjectId));
		}

		public override void ProcessMockResponse() {
		}
	}
}
