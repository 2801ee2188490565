/*
 * Deletes one or more world map bookmarks by id. In mock mode it removes the matching entries from
 * the controller's list and writes the list back. With a server it leaves the local list alone and
 * only raises GetWorldMapBookmarksEvent and the bookmark-deleted notification. Both paths send
 * that event with a null payload.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Notifications;
using Com.Elroria.Millennium.Protobuf;
	
namespace ElroRia.Millenium.Network.Commands {
	public class DeleteWorldMapBookmarkCommand :
		ClientServerCommand<DeleteWorldMapBookmarksRequest, DeleteWorldMapBookmarksResponse> {
		public DeleteWorldMapBookmarkCommand(List<long> bookmarkIds) : base((int)GameCommands.DeleteWorldMapBookmark) {
			// The ids are copied into a fresh list, so later changes to the caller's list do not
			// alter the request.
			Request.WorldMapBookmarkIds = new List<long>(); 
			Request.WorldMapBookmarkIds.AddRange(bookmarkIds);
		}
		
		public override void ProcessMockResponse() {
			WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
			List<WorldMapBookmark> bookmarkList = worldMapSystem.BookmarksController.GetWorldMapBookmarksList();
			// Ids that match no bookmark are ignored, and a repeated id removes its entry only
			// once. For example, ids {3, 3, 9} against bookmarks 1 to 5 remove only bookmark 3.
			bookmarkList.RemoveAll(x => Request.WorldMapBookmarkIds.Contains(x.Id));

			worldMapSystem.BookmarksController.UpdateWorldmapBookmarksList(bookmarkList);
			EventsManager.SendEvent<GetWorldMapBookmarksEvent>(null);
		}
		
		public override void ProcessResponse(DeleteWorldMapBookmarksResponse response) {
			if (response.Error == null) {
				EventsManager.SendEvent<GetWorldMapBookmarksEvent>(null);
				EventsManager.SendEvent(new NotificationEvent(Systems.Get<WorldMapSystem>().BookmarksController.NotificationBookmarkDeleted.Id));
			}
			else {
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
