/*
 * Queries the world map objects for one base id and records them as the player's own bases. On
 * success the base dictionary is cleared and refilled, keyed by object id. The position of the
 * first returned object becomes PlayerBasePosition, and region data for that region is requested.
 * The mock path does nothing.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class PlayerBasePositionCommand : ClientServerCommand<WorldMapObjectQueryRequest, WorldMapObjectQueryResponse> {
		public PlayerBasePositionCommand(long baseID) : base((int)GameCommands.PlayerBasePosition) {
			Request.WorldMapObjectIds = new List<long>(){baseID};
		}

		public override void ProcessMockResponse() {
		}

		public override void ProcessResponse(WorldMapObjectQueryResponse response) {
			if (response.Error == null) {
				WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
				worldMapSystem.OwnPlayerBasesDictionary.Clear();
				// Only the first object's position is used, so the response must contain at least
				// one object before this index is read.
				WorldMapPosition positionResult = response.WorldMapObject[0].Position;
				for(int i = 0; i < response.WorldMapObject.Count; i++)
				{
					worldMapSystem.OwnPlayerBasesDictionary[response.WorldMapObject[i].Id] = response.WorldMapObject[i];
				}
				Systems.Get<WorldMapSystem>().PlayerBasePosition = new WorldMapCoordinates(positionResult.RegionId, 
					positionResult.TilePosition.X, positionResult.TilePosition.Y);
				Systems.Get<WorldMapSystem>().WorldMapData.GetRegionData(positionResult.RegionId);
			}
			else {
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
