using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap
{
	/// <summary>
	/// Holds the client's bookmark list and sends WorldMapBookmarksUpdatedEvent whenever it
	/// changes.
	/// </summary>
	public class WorldMapBookmarksController : MoonshotsMonoBehaviour
	{
		private Regex _bookmarkBaseRegex;

		/// <summary>
		/// The format for a numbered worldmap bookmark name.
		/// {0} is used for the bookmark name's base portion
		/// {1} is used for the number of repeated names
		/// </summary>
		[SerializeField] private string _bookmarkFormat = "{0} {1}";

		/// <summary>
		/// The regex used for detecting the bookmark name's base portion 
		/// </summary>
		[SerializeField] private string _bookmarkBaseRegexFormat = " \\d*\\z";

		/// <summary>
		/// The worldmap bookmarks list.
		/// </summary>
		private List<WorldMapBookmark> _worldMapBookmarks = new List<WorldMapBookmark>();

		private Regex BookmarkBaseRegex
		{
			get
			{
				// Built once on first use, so a change to _bookmarkBaseRegexFormat after that has
				// no effect.
				return _bookmarkBaseRegex ?? (_bookmarkBaseRegex = new Regex(_bookmarkBaseRegexFormat));
			}
		}

		/// <summary>
		/// Updates the bookmarks list via the populate bookmarks event
		/// </summary>
		/// <param name="newBookmarks">New bookmarks.</param>
		public void UpdateWorldmapBookmarksList(List<WorldMapBookmark> newBookmarks)
		{
			// Keeps the caller's list rather than a copy, so later changes by the caller show up
			// here.
			_worldMapBookmarks = newBookmarks;

			EventsManager.SendEvent(new WorldMapBookmarksUpdatedEvent().Set(newBookmarks));
		}

		public void UpdateWorldmapBookmark(WorldMapBookmark newBookmark)
		{
			// Bookmarks are matched by id; a known id is replaced in place, an unknown one is
			// appended.
			int bookmarkIndex = _worldMapBookmarks.FindIndex((bookmark) => { return bookmark.BookmarkId == newBookmark.BookmarkId; });
			if(bookmarkIndex != -1)
			{
				_worldMapBookmarks[bookmarkIndex] = newBookmark;
			}
			else
			{
				_worldMapBookmarks.Add(newBookmark);
			}

			EventsManager.SendEvent(new WorldMapBookmarksUpdatedEvent().Set(_worldMapBookmarks));
		}
		
		/// <summary>
		/// Gets the worldmap bookmarks list.
		/// </summary>
		/// <returns>The worldmap bookmarks list.</returns>
		public List<WorldMapBookmark> GetWorldMapBookmarksList()
		{
			return _worldMapBookmarks;
		}

		/// <summary>
		/// Checks if there's already a bookmark at the given coords and returns the existing bookmark
		/// </summary>
		/// <returns>The existing bookmark, or null if there is none.</returns>
		/// <param name="coordinates">The coordinates to check.</param>
		public WorldMapBookmark HasBookmark(WorldMapCoordinates coordinates)
		{
			for (int i = 0; i < _worldMapBookmarks.Count; ++i)
			{
				// Returns the first bookmark with equal coordinates even if several share them.
				if (coordinates == _worldMapBookmarks[i].BookmarkCoordinates)
					return _worldMapBookmarks[i];
			}

			return null;
		}

		/// <summary>
		/// Gets the validated name of the bookmark.
		/// If the name equals an existing bookmark, an increasing number will be assigned to its base portion
		/// until the name is unique.
		/// </summary>
		/// <returns>The validated bookmark name.</returns>
		/// <param name="bookmarkName">The name of the bookmark</param>
		public string GetValidatedBookmarkName(string bookmarkName)
		{
			// Drops a trailing space and digits, so "Camp 2" becomes base "Camp" and numbering
			// starts again from "Camp 1".
			var baseBookmarkName = BookmarkBaseRegex.Replace(bookmarkName, string.Empty);
			var bookmarkNumber = 1;

			// A name not yet taken comes back unchanged; comparison is exact and case-sensitive.
			while (_worldMapBookmarks.Exists((bookmark) => { return bookmark.BookmarkName.Equals(bookmarkName); } ))
			{
				bookmarkName = string.Format(_bookmarkFormat, baseBookmarkName, bookmarkNumber++);
			}

			return bookmarkName;
		}
	}
}
