/*
 * Carries the bookmark shown by the bookmark form. The parameterless constructor supplies a new
 * empty WorldMapBookmark, so CurrentBookmark is set after either constructor, and only the
 * constructors set it.
 */
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs
{
    public class BookmarkDialogContentParameters : WidgetParameters
    {
        public BookmarkDialogContentParameters(WorldMapBookmark currentBookmark)
        {
            CurrentBookmark = currentBookmark;
        }

        public BookmarkDialogContentParameters()
        {
            CurrentBookmark = new WorldMapBookmark();
        }

        public WorldMapBookmark CurrentBookmark { get; private set; }
    }
}
