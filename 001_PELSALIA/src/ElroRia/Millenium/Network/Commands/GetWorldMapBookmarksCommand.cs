/*
 * Loads the player's world map bookmarks and replaces the controller's list with them through
 * UpdateWorldmapBookmarksList. The server path copies every bookmark from the response into a new
 * list, so an empty response yields an empty list. The mock path seeds two sample bookmarks, ids 1
 * and 2 in region 1, only when the controller's list is empty. Otherwise it passes the current
 * list back unchanged.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class GetWorldMapBookmarksCommand :
		ClientServerCommand<GetWorldMapBookmarksRequest, GetWorldMapBookmarksResponse> {
		public GetWorldMapBookmarksCommand() : base((int)GameCommands.GetWorldMapBookmarks) {
		}
		
		public override void ProcessMockResponse() {
			WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
			if (worldMapSystem.BookmarksController.GetWorldMapBookmarksList().Count == 0) {
				List<WorldMapBookmark> worldMapBookmarkList = new List<WorldMapBookmark>() {
					new WorldMapBookmark() {
						Id = 1,
						Name = "Enemy Bookmark",
						Type = WorldMapBookmarkType.Enemy,
						WorldMapPosition = new WorldMapCoordinates(1, 50, 50)
					},
					new WorldMapBookmark() {
						Id = 2,
						Name = "Friend Bookmark",
						Type = WorldMapBookmarkType.FriendOrAlly,
						WorldMapPosition = new WorldMapCoordinates(1, 160, 160)
					}
				};
				worldMapSystem.BookmarksController.UpdateWorldmapBookmarksList(worldMapBookmarkList);
			}
			else {
				// Passing the existing list back still goes through UpdateWorldmapBookmarksList,
				// so mock mode updates the controller on every call, not only the first.
				worldMapSystem.BookmarksController.UpdateWorldmapBookmarksList(worldMapSystem.BookmarksController.GetWorldMapBookmarksList());
			}
		}

		public override void ProcessResponse(GetWorldMapBookmarksResponse response) {
			if (response.Error == null) {
				List<WorldMapBookmark> worldMapBookmarkList = new List<WorldMapBookmark>();
				for (int i = 0; i < response.WorldMapBookmark.Count; i++) {
					worldMapBookmarkList.Add(response.WorldMapBookmark[i]);
				}
				
				Systems.Get<WorldMapSystem>().BookmarksController.UpdateWorldmapBookmarksList(worldMapBookmarkList);
			}
			else {
				// Unlike the other bookmark commands, no error dialog is opened here; only the
				// exception is thrown.
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
