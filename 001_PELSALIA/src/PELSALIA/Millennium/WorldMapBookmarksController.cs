/*
 * Keeps the client's list of world-map bookmarks, broadcasts WorldMapBookmarksUpdatedEvent after
 * each change, and builds unique bookmark names. The list is created empty on first access, and
 * that access also sends GetWorldMapBookmarksEvent. UpdateWorldmapBookmarksList replaces the list
 * and UpdateWorldmapBookmark upserts one bookmark into it. Every method reads the same cached
 * list, so any of them can trigger that first request.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Scripts.WorldMap;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class WorldMapBookmarksController : MoonshotsMonoBehaviour
    {
        [SerializeField]
        public WodIdAsset NotificationBookmarkCreated;

        [SerializeField]
        public WodIdAsset NotificationBookmarkDeleted;

        [SerializeField]
        public WodIdAsset NotificationBookmarkUpdated;

        [SerializeField]
        private string _bookmarkFormat = "{0} {1}";

        [SerializeField]
        private string _bookmarkBaseRegexFormat = @" \d*\z";

        private Regex _bookmarkBaseRegex;
        private Regex BookmarkBaseRegex
        {
            // The regex is built once from _bookmarkBaseRegexFormat, so later changes to that
            // field have no effect.
            get { return _bookmarkBaseRegex ?? (_bookmarkBaseRegex = new Regex(_bookmarkBaseRegexFormat)); }
        }

        private List<WorldMapBookmark> _worldMapBookmarksCache;
        private List<WorldMapBookmark> _worldMapBookmarks
        {
            get
            {
                if (_worldMapBookmarksCache == null)
                {
                    _worldMapBookmarksCache = new List<WorldMapBookmark>();
                    EventsManager.SendEvent<GetWorldMapBookmarksEvent>(null);
                }
                return _worldMapBookmarksCache;
            }
            // Setting null makes the next read create a new empty list and send the request event
            // again.
            set { _worldMapBookmarksCache = value; }
        }

        public void UpdateWorldmapBookmarksList(List<WorldMapBookmark> newBookmarks)
        {
            _worldMapBookmarks = newBookmarks;
            EventsManager.SendEvent(new WorldMapBookmarksUpdatedEvent().Set(newBookmarks));
        }

        public void UpdateWorldmapBookmark(WorldMapBookmark newBookmark)
        {
            // Matches by Id: an existing bookmark is replaced in place, otherwise the new one is
            // appended.
            int index = _worldMapBookmarks.FindIndex(bookmark => bookmark.Id == newBookmark.Id);
            if (index != -1)
            {
                _worldMapBookmarks[index] = newBookmark;
            }
            else
            {
                _worldMapBookmarks.Add(newBookmark);
            }

            EventsManager.SendEvent(new WorldMapBookmarksUpdatedEvent().Set(_worldMapBookmarks));
        }

        /// <summary>
        /// Returns the cached list itself, so changes made by the caller alter this controller's
        /// data without any update event.
        /// </summary>
        public List<WorldMapBookmark> GetWorldMapBookmarksList()
        {
            return _worldMapBookmarks;
        }

        /// <summary>
        /// Returns the first bookmark whose position equals the coordinates, or null.
        /// </summary>
        public WorldMapBookmark HasBookmark(WorldMapCoordinates coordinates)
        {
            for (int i = 0; i < _worldMapBookmarks.Count; i++)
            {
                if (coordinates == _worldMapBookmarks[i].WorldMapPosition)
                {
                    return _worldMapBookmarks[i];
                }
            }

            return null;
        }

        /// <summary>
        /// The default pattern strips a trailing space plus digits, so "Camp 2" has the base
        /// "Camp". If "Camp 2" exists, the candidates "Camp 1", "Camp 2", "Camp 3" are tried in
        /// turn until one matches no existing name exactly, compared case-sensitively. A name not
        /// yet in use is returned unchanged.
        /// </summary>
        public string GetValidatedBookmarkName(string bookmarkName)
        {
            string baseName = BookmarkBaseRegex.Replace(bookmarkName, string.Empty);

            int iterator = 1;

            while (_worldMapBookmarks.Exists(bookmark => bookmark.Name.Equals(bookmarkName)))
            {
                bookmarkName = string.Format(_bookmarkFormat, baseName, iterator++);
            }

            return bookmarkName;
        }
    }
}
