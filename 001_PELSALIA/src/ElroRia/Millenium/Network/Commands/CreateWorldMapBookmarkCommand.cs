/*
 * Asks the server to create a named, typed bookmark at a world map position and merges the result
 * into the bookmark controller's list. The constructor fills the request. ProcessResponse either
 * appends the server's bookmark and raises a bookmark-created notification, or shows an error
 * dialog and throws. ProcessMockResponse builds the bookmark locally and writes the whole list
 * back through UpdateWorldmapBookmarksList.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;

using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Notifications;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class CreateWorldMapBookmarkCommand :
		ClientServerCommand<CreateWorldMapBookmarkRequest, CreateWorldMapBookmarkResponse> {
		public CreateWorldMapBookmarkCommand(WorldMapCoordinates position, string name, WorldMapBookmarkType type) :
			base((int)GameCommands.CreateWorldMapBookmark) {
			Request.WorldMapPosition = position;
			Request.Name = name;
			Request.Type = type;
		}
		
		public override void ProcessMockResponse() {
			WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
			List<WorldMapBookmark> bookmarksList = worldMapSystem.BookmarksController.GetWorldMapBookmarksList();
			
			// The new id is one more than the last entry's id, e.g. last id 7 gives 8 (an empty
			// list gives 1), which assumes the list is kept in ascending id order.
			long newId = (bookmarksList.Count > 0 ? bookmarksList[bookmarksList.Count - 1].Id : 0) + 1;
			WorldMapBookmark response = new WorldMapBookmark() {
				Id = newId,
				Name = Request.Name,
				WorldMapPosition = Request.WorldMapPosition,
				Type = Request.Type
			};

			// The list is extended first and then handed back whole, so the controller gets the
			// new entry within the same update call.
			bookmarksList.Add(response);
			worldMapSystem.BookmarksController.UpdateWorldmapBookmarksList(bookmarksList);
		}

		public override void ProcessResponse(CreateWorldMapBookmarkResponse response) {
			if (response.Error == null) {
				WorldMapBookmarksController worldMapBookmarksController =
					Systems.Get<WorldMapSystem>().BookmarksController;
				// On success the bookmark returned by the server, with its server-assigned id, is
				// added to the list from GetWorldMapBookmarksList. The notification is then raised
				// using the id of NotificationBookmarkCreated.
				worldMapBookmarksController.GetWorldMapBookmarksList().Add(response.WorldMapBookmark);
				EventsManager.SendEvent(new NotificationEvent(worldMapBookmarksController.NotificationBookmarkCreated.Id)
				);
			}
			else {
				CommandsUtils.OpenErrorDialog(response.Error);
				// The dialog is shown first, and the exception then carries the error and this
				// command's MessageId to the caller.
				throw new CommandException(response.Error, MessageId);	
			}
		}
	}
}
