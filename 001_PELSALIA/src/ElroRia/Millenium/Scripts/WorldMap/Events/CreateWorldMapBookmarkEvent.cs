/*
 * Game event carrying a bookmark's name, type and world map coordinates, with no id; Set fills all
 * three properties in one call.
 */
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.WorldMap.Events
{
	public class CreateWorldMapBookmarkEvent : GameEvent
	{
		public string BookmarkName { get; set; }
		public WorldMapBookmarkType BookmarkType { get; set; }
		public WorldMapCoordinates BookmarkCoordinates { get; set; }

		/// <summary>
		/// Returns the same instance, so creating, filling and sending the event can be chained in
		/// one expression.
		/// </summary>
		public CreateWorldMapBookmarkEvent Set(string bookmarkName, WorldMapBookmarkType bookmarkType, WorldMapCoordinates bookmarkCoordinates)
		{
			BookmarkName = bookmarkName;
			BookmarkType = bookmarkType;
			BookmarkCoordinates = bookmarkCoordinates;
			return this;
		}
	}
}
