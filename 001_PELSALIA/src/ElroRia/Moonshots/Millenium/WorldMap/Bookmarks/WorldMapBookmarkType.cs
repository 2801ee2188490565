/*
 * Bookmark kinds with explicit values 0 to 3; BOOKMARK_ALL is 0.
 */
namespace ElroRia.Moonshots.Millenium.WorldMap.Bookmarks
{
    public enum WorldMapBookmarkType
    {
        BOOKMARK_ALL = 0,
        BOOKMARK_FRIEND = 1,
        BOOKMARK_ENEMY = 2,
        BOOKMARK_FAVORITE = 3
    }
}
