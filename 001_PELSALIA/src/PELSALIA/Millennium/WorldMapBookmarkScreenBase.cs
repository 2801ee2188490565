/*
 * Builds the bookmark list screen. It reads every bookmark from the world map system and keeps
 * those whose type is in the active filter list. It turns each kept bookmark into an entry model
 * and spawns the header, the filter widget and the list in that order. Events rebuild the list
 * when the bookmarks change or when the filter widget publishes new filters. After the first spawn
 * and after each rebuild, a label is shown if no entries remain. Subclasses change the header
 * through SpawnHeader and the entry models through CreateParam.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public abstract class WorldMapBookmarkScreenBase<T> : ScreenWidget<T> where T : IWidgetModel, new()
    {
        [SerializeField] [SlotConstrain(typeof(DynamicEntryList))]
        private DynamicEntryListSlotContent BookmarkList;

        [SerializeField] [SlotConstrain(typeof(WorldmapBookmarkFilterWidget))]
        private SlotContent Filters;

        [SerializeField] private LabelSlotContentBehaviour _noBookmarksLabelSlot;

        /// <summary>
        /// Starts with all three bookmark types, matching the filter widget's initial state, and is
        /// replaced whenever the filters change.
        /// </summary>
        private List<WorldMapBookmarkType> _selectedFilters;

        protected override IPromise InitializeData()
        {
            _selectedFilters = new List<WorldMapBookmarkType>()
                {WorldMapBookmarkType.Enemies, WorldMapBookmarkType.Favorites, WorldMapBookmarkType.Friends};
            // Entries are computed before spawning so the list widget gets them in its parameters
            // on first spawn.
            BookmarkList.Parameters.EntriesParameters =
                GetBookmarks(Systems.Get<WorldMapSystem>().BookmarksController.GetWorldMapBookmarksList(),
                    _selectedFilters);

            return Promise.All(base.InitializeData(),
                Promise.Sequence(SpawnHeader,
                    () => SpawnContentInLayout(Filters),
                    () => SpawnContentInLayout(BookmarkList, BookmarkList.Parameters)
                ));
        }

        protected virtual IPromise SpawnHeader()
        {
            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<WorldMapBookmarksUpdatedEvent>(OnWorldMapBookmarksUpdatedEvent)
                .Add<WorldMapBookmarkFiltersUpdatedEvent>(OnFiltersChanged);
        }

        private void OnFiltersChanged(WorldMapBookmarkFiltersUpdatedEvent worldMapBookmarkFiltersUpdatedEvent)
        {
            _selectedFilters = worldMapBookmarkFiltersUpdatedEvent.NewFilters;
            UpdateList();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // Clears every listener registered through this.Listeners(), including the two added
            // in AddListeners.
            this.Listeners().RemoveAll();
        }

        public override void OnInitialized()
        {
            // Runs after the first spawn, so the label reflects the initial filtered count.
            UpdateNoBookmarkLabelVisibility();
        }

        private void OnWorldMapBookmarksUpdatedEvent(WorldMapBookmarksUpdatedEvent eventData)
        {
            UpdateList();
        }

        private void UpdateList()
        {
            BookmarkList.Parameters.EntriesParameters =
                GetBookmarks(Systems.Get<WorldMapSystem>().BookmarksController.GetWorldMapBookmarksList(),
                    _selectedFilters);
            // The parameters are replaced first, and then the already spawned list is told to
            // redraw from them.
            BookmarkList.As<DynamicEntryList>().UpdateData(BookmarkList.Parameters);
            UpdateNoBookmarkLabelVisibility();
        }

        private void UpdateNoBookmarkLabelVisibility()
        {
            // Counts filtered entries, not all bookmarks. For example, if filters hold only
            // Friends and no bookmark is a Friends one, the count is 0 and the label shows.
            var bookmarkCount = BookmarkList.Parameters.EntriesParameters.Count;

            _noBookmarksLabelSlot.As<LabelWidget>().Visible = bookmarkCount == 0;
        }

        /// <summary>
        /// Keeps the source order and drops bookmarks whose type is filtered out. For example,
        /// bookmarks of types Friends, Enemies and Favorites with filters {Friends} give one entry,
        /// and an empty filter list gives none.
        /// </summary>
        private List<object> GetBookmarks(IList<WorldMapBookmark> bookmarks, List<WorldMapBookmarkType> filters)
        {
            List<object> bookmarkParameters = new List<object>();
            for (int i = 0; i < bookmarks.Count; i++)
            {
                if (filters.Contains(bookmarks[i].Type))
                {
                    bookmarkParameters.Add(CreateParam(bookmarks[i]));
                }
            }

            return bookmarkParameters;
        }

        /// <summary>
        /// The hook for per-entry data. The mail screen overrides it to add the selection callback
        /// and flag on top of this model.
        /// </summary>
        protected virtual WorldMapBookmarkEntryModel CreateParam(WorldMapBookmark bookmark)
        {
            return new WorldMapBookmarkEntryModel().Set(bookmark);
        }
    }
}
