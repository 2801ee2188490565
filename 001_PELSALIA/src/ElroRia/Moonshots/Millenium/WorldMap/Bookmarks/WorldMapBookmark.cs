/*
 * Holds one world map bookmark's id, name, coordinates and type, and converts it to and from the
 * protobuf message of the same name. Conversion copies id and name directly and casts coordinates
 * to and from the protobuf position type. The type enum goes through two switch methods that
 * handle friend, enemy and favorite only, so any other type value on either side makes the whole
 * conversion throw.
 */
using ElroRia.Millenium.WorldMap;
using Protobuf = Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Moonshots.Millenium.WorldMap.Bookmarks
{
	public class WorldMapBookmark
	{
		/// <summary>
		/// The bookmark identifier.
		/// </summary>
		public long BookmarkId { get; set; }
		/// <summary>
		/// The name of the bookmark.
		/// </summary>
		public string BookmarkName { get; set; }
		/// <summary>
		/// The coordinates of the bookmark.
		/// </summary>
		public WorldMapCoordinates BookmarkCoordinates { get; set; }
		/// <summary>
		/// The type of the bookmark.
		/// </summary>
		public WorldMapBookmarkType BookmarkType { get; set; }

		/// <summary>
		/// Builds a new bookmark from the message; if the message's type is not one of the three
		/// handled values, BookmarkTypeFromProtobuf throws before any bookmark is returned.
		/// </summary>
		public static WorldMapBookmark BookmarkFromProtobuf(Protobuf.Worldmap.WorldMapBookmark protobufBookmark)
		{
			var bookmark = new WorldMapBookmark()
			{
				BookmarkId = protobufBookmark.Id,
				BookmarkName = protobufBookmark.Name,
				BookmarkType = BookmarkTypeFromProtobuf(protobufBookmark.Type),
				BookmarkCoordinates = (WorldMapCoordinates)protobufBookmark.WorldMapPosition
			};
			return bookmark;
		}

		/// <summary>
		/// Mirrors BookmarkFromProtobuf field by field, so a bookmark with an unhandled type throws
		/// here as well.
		/// </summary>
		public static Protobuf.Worldmap.WorldMapBookmark BookmarkToProtobuf(WorldMapBookmark bookmark)
		{
			var protobufBookmark = new Protobuf.Worldmap.WorldMapBookmark
			{
				Id = bookmark.BookmarkId,
				Type = BookmarkTypeToProtobuf(bookmark.BookmarkType),
				Name = bookmark.BookmarkName,
				WorldMapPosition = (Protobuf.Worldmap.WorldMapPosition)bookmark.BookmarkCoordinates
			};

			return protobufBookmark;
		}

		public static Protobuf.Worldmap.WorldMapBookmarkType BookmarkTypeToProtobuf(WorldMapBookmarkType type)
		{
			switch(type)
			{
				case WorldMapBookmarkType.BOOKMARK_FRIEND:
					return Protobuf.Worldmap.WorldMapBookmarkType.BookmarkFriend;
				case WorldMapBookmarkType.BOOKMARK_ENEMY:
					return Protobuf.Worldmap.WorldMapBookmarkType.BookmarkEnemy;
				case WorldMapBookmarkType.BOOKMARK_FAVORITE:
					return Protobuf.Worldmap.WorldMapBookmarkType.BookmarkFavorite;
			}
			// Reached for any value outside the three cases; no default mapping exists.
			throw new System.ArgumentOutOfRangeException();
		}

		public static WorldMapBookmarkType BookmarkTypeFromProtobuf(Protobuf.Worldmap.WorldMapBookmarkType protobufType)
		{
			switch (protobufType)
			{
				case Protobuf.Worldmap.WorldMapBookmarkType.BookmarkFriend:
					return WorldMapBookmarkType.BOOKMARK_FRIEND;
				case Protobuf.Worldmap.WorldMapBookmarkType.BookmarkEnemy:
					return WorldMapBookmarkType.BOOKMARK_ENEMY;
				case Protobuf.Worldmap.WorldMapBookmarkType.BookmarkFavorite:
					return WorldMapBookmarkType.BOOKMARK_FAVORITE;
			}
			// Same rule as the other direction: there is no fallback type, so an unhandled
			// protobuf value fails the conversion.
			throw new System.ArgumentOutOfRangeException();
		}
	}
}
