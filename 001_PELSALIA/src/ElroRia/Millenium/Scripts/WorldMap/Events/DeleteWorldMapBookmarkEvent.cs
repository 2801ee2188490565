/*
 * Event carrying bookmark ids; Set stores the caller's list reference, not a copy, and returns the
 * event for chaining.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Scripts.WorldMap.Events
{
    public class DeleteWorldMapBookmarkEvent : GameEvent
    {
        public List<long> BookmarkIds { get; private set; }

        public DeleteWorldMapBookmarkEvent Set(List<long> bookmarkIds)
        {
            BookmarkIds = bookmarkIds;
            return this;
        }
    }
}
