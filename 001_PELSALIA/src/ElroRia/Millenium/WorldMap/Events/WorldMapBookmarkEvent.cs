/*
 * Holds two bookmark events: one carries a new list of bookmark type filters, the other a new list
 * of bookmarks. Each Set stores the given list reference, not a copy, and returns the event for
 * chaining.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class WorldMapBookmarkFiltersUpdatedEvent : GameEvent
    {
        public List<WorldMapBookmarkType> NewFilters { get; private set; }

        public WorldMapBookmarkFiltersUpdatedEvent Set(List<WorldMapBookmarkType> newFilters)
        {
            NewFilters = newFilters;
            return this;
        }
    }

    public class WorldMapBookmarksUpdatedEvent : GameEvent
    {
        public List<WorldMapBookmark> NewBookmarks { get; private set; }

        public WorldMapBookmarksUpdatedEvent Set(List<WorldMapBookmark> newBookmarks)
        {
            NewBookmarks = newBookmarks;
            return this;
        }
    }
}
