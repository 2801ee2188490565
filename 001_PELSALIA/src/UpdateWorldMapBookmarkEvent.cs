/*
 * Game event carrying a bookmark's id, name, type and coordinates, the same four values
 * WorldMapBookmark holds; Set fills all of them and returns the event for chaining.
 */
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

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
