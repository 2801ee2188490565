/*
 * Event carrying a bookmark's name, type and coordinates. Its setters are public, so values may
 * also change after Set; Set assigns all three and returns the event for chaining.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class CreateWorldMapBookmarkEvent : GameEvent
    {
        public string BookmarkName { get; set; }
        public WorldMapBookmarkType BookmarkType { get; set; }
        public WorldMapCoordinates BookmarkCoordinates { get; set; }

        public CreateWorldMapBookmarkEvent Set(string bookmarkName, WorldMapBookmarkType bookmarkType, WorldMapCoordinates bookmarkCoordinates)
        {
            BookmarkName = bookmarkName;
            BookmarkType = bookmarkType;
            BookmarkCoordinates = bookmarkCoordinates;
            return this;
        }
    }
}
