/*
 * Fetches the contents of a rectangle of tiles in one region and publishes them as four events in
 * order: players, alliances, marches, and finally the segment's world map objects. That last event
 * is tagged with the region id and the original bounds.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class RegionSegmentQueryCommand : ClientServerCommand<RegionSegmentQueryRequest, RegionSegmentQueryResponse> {
		/// <summary>
		/// Kept so the segment event receives the exact float rectangle, because the request only
		/// holds truncated integer corners.
		/// </summary>
		private Rect _bounds;
		
		public RegionSegmentQueryCommand(int regionId, Rect boundsRect) : base((int)GameCommands.RegionSegmentQuery) {
			_bounds = boundsRect;
			Request.RegionId = regionId;
			// The (int) cast truncates toward zero. For example, min (10.7, 3.2) and max (20.9,
			// 8.5) give corners (10, 3) and (20, 8).
			Request.TilePositionTopLeft = new TilePosition() {X = (int)boundsRect.min.x, Y = (int)boundsRect.min.y};
			Request.TilePositionBottomRight = new TilePosition() {X = (int)boundsRect.max.x, Y = (int)boundsRect.max.y};
		}

		public override void ProcessMockResponse() {
		}

		public override void ProcessResponse(RegionSegmentQueryResponse response) {
			if (response.Error == null) {
				EventsManager.SendEvent(new ServerPlayersUpdateEvent().Set(response.Players));
				EventsManager.SendEvent(new ServerAlliancesUpdateEvent().Set(response.Alliances));
				EventsManager.SendEvent(new ServerUpdateRegionSegmentMarchesEvent().Set(response.Marches));
				EventsManager.SendEvent(new ServerRegionSegmentUpdatedEvent().Set(Request.RegionId, _bounds, response.WorldMapObject));
			}
			else {
				throw new CommandException(response.Error, 22);
			}
		}
	}
}
