/*
 * Event carrying a bookmark id plus a name, type and coordinates. It has the same fields as
 * CreateWorldMapBookmarkEvent plus the long id; setters are public, so values can change after
 * Set, which returns the event.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class UpdateWorldMapBookmarkEvent : GameEvent
    {
        public long BookmarkId { get; set; }
        public string BookmarkName { get; set; }
        public WorldMapBookmarkType BookmarkType { get; set; }
        public WorldMapCoordinates BookmarkCoordinates { get; set; }

        public UpdateWorldMapBookmarkEvent Set(long bookmarkId, string bookmarkName, WorldMapBookmarkType bookmarkType, WorldMapCoordinates bookmarkCoordinates)
        {
            BookmarkId = bookmarkId;
            BookmarkName = bookmarkName;
            BookmarkType = bookmarkType;
            BookmarkCoordinates = bookmarkCoordinates;
            return this;
        }
    }
}
