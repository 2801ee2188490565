/*
 * Sends an update for one world map bookmark (id, name, type and position) and applies the result
 * to the WorldMapSystem's bookmark controller. The constructor fills the request. On a server
 * reply, ProcessResponse stores the bookmark the server sends back, not the request values, and
 * raises a notification event. ProcessMockResponse instead edits the local bookmark list directly
 * from the request.
 */
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.Network.Utils;

namespace ElroRia.Millenium.Network.Commands
{
    public class UpdateWorldMapBookmarkCommand : ClientServerCommand<UpdateWorldMapBookmarkRequest, UpdateWorldMapBookmarkResponse>
    {
        public UpdateWorldMapBookmarkCommand(long id, string name, WorldMapBookmarkType type, WorldMapCoordinates coordinates)
            : base((int)GameCommands.UpdateWorldMapBookmark)
        {
            // The coordinates go through an explicit conversion to the request's position type.
            Request.WorldMapPosition = (WorldMapPosition)coordinates;
            Request.Id = id;
            Request.Name = name;
            Request.Type = type;
        }

        public override void ProcessMockResponse()
        {
            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
            var list = worldMapSystem.BookmarksController.GetWorldMapBookmarksList();
            for (int i = 0; i < list.Count; i++)
            {
                // Only the first bookmark with a matching id is changed. With no match the list
                // stays as it was, but it is still written back and the event is still raised.
                if(Request.Id == list[i].Id)
                {
                    list[i].WorldMapPosition = Request.WorldMapPosition;
                    list[i].Name = Request.Name;
                    list[i].Type = Request.Type;
                    break;
                }
            }
            worldMapSystem.BookmarksController.UpdateWorldmapBookmarksList(list);
            EventsManager.SendEvent<GetWorldMapBookmarksEvent>(null);
        }

        public override void ProcessResponse(UpdateWorldMapBookmarkResponse response)
        {
            if (response.Error == null)
            {
                var bookmarkController = Systems.Get<WorldMapSystem>().BookmarksController;
                var bookmark = response.WorldMapBookmark;
                bookmarkController.UpdateWorldmapBookmark(bookmark);
                EventsManager.SendEvent(new NotificationEvent(bookmarkController.NotificationBookmarkUpdated.Id));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // The dialog opens before the throw, so it is shown even when a caller catches the
                // CommandException.
                throw new CommandException(response.Error, MessageId);
            }
        }
    }
}
