/*
 * Screen that lists saved world map bookmarks with a filter header and an empty-list label.
 * InitializeData reads the bookmarks from WorldMapSystem, turns them into row models, and spawns
 * the title bar, the list, the label and, in order, the info panel then the filter header. Once
 * everything has spawned, PostInit subscribes to bookmark and filter update events. A bookmark
 * update rebuilds the row models and pushes them into the list. A filter update goes to
 * BookmarkEntryList, which keeps that filter for later data changes.
 */
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using UnityEngine;
using WidgetSolution.src.Module.Architecture.MVC.Impl.Core.Model;
using WidgetSolution.src.Module.MVCWidget.Impl.Core;

namespace ElroRia.Millenium.WorldMap.Widgets.WorldMapBookmarkScreen {
    using Moonshots.Shared;

    public class WorldMapBookmarkScreen : ScreenWidget<ScreenParameters> {
        [SlotConstrain(typeof(InformationWidget))]
        [SerializeField]
        protected InformationSlotContent Information;

        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBar))]
        protected SlotContent TitleBar = null;

        [SerializeField]
        [SlotConstrain(typeof(WorldMapBookmarkScreenHeader))]
        private SlotContent _filterBar = null;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _bookmarkList = null;

        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        private LabelSlotContent _noBookmarksLabelSlot = null;

        protected override IPromise InitializeData()
        {
            var bookmarks = Systems.Get<WorldMapSystem>().BookmarksController.GetWorldMapBookmarksList();
            // ConvertAll<object> produces a List<object>, the element type these entry parameters
            // use here.
            _bookmarkList.Parameters.EntriesParameters = GetBookmarksAsModel(bookmarks).ConvertAll<object>((widgetModel) => widgetModel);
            _noBookmarksLabelSlot.Parameters.Text = "You have not saved any bookmarks.\nAdd bookmarks on the World Map.";

            // Sequence spawns the filter header only after the info panel has spawned. The other
            // spawns run in parallel alongside it.
            return Promise.All(
                base.InitializeData(),
                Promise.Sequence(
                    () => SpawnContentInLayout(Information, Information.Parameters),
                    () => SpawnContentInLayout(_filterBar)
                ),
                SpawnContentInLayout(TitleBar),
                SpawnContentInLayout(_bookmarkList, _bookmarkList.Parameters),
                SpawnContentInLayout(_noBookmarksLabelSlot, _noBookmarksLabelSlot.Parameters)
            ).Then(PostInit);
        }

        private void PostInit()
        {
            // Listeners are added only after every slot has spawned, since the handlers use the
            // spawned list and label instances.
            EventsManager.AddListener<WorldMapBookmarksUpdatedEvent>(OnWorldMapBookmarksUpdatedEvent);
            EventsManager.AddListener<WorldMapBookmarkFiltersUpdatedEvent>(OnWorldMapBookmarkFiltersUpdatedEvent);

            updateNoBookmarkLabelVisibility();
        }

        private void OnWorldMapBookmarksUpdatedEvent(WorldMapBookmarksUpdatedEvent eventData)
        {
            var bookmarkList = _bookmarkList.As<EntryList>();

            // Replaces the whole model list with the new bookmarks. BookmarkEntryList applies its
            // saved filter again in OnDataChanged.
            _bookmarkList.Parameters.EntriesParameters = GetBookmarksAsModel(eventData.NewBookmarks).ConvertAll<object>((widgetModel) => widgetModel);

            bookmarkList.UpdateData(_bookmarkList.Parameters);
            updateNoBookmarkLabelVisibility();
        }

        private void OnWorldMapBookmarkFiltersUpdatedEvent(WorldMapBookmarkFiltersUpdatedEvent eventData)
        {
            // The cast needs the list slot's content to be a BookmarkEntryList, though the slot
            // constraint only requires EntryList.
            var bookmarkList = _bookmarkList.As<BookmarkEntryList>();
            bookmarkList.FilterEntryList(eventData.NewFilters);
        }

        private void updateNoBookmarkLabelVisibility()
        {
            // Counts model entries, not visible rows. With three bookmarks all hidden by the
            // filter, numEntries is 3 and the label stays hidden.
            int numEntries = (_bookmarkList.contentInstance as EntryList).Model.EntriesParameters.Count;
            _noBookmarksLabelSlot.contentInstance.gameObject.SetActive(numEntries == 0);
        }

        /// <summary>
        /// Builds one row model per bookmark, in the same order; an empty list gives an empty
        /// result.
        /// </summary>
        private List<IWidgetModel> GetBookmarksAsModel(List<WorldMapBookmark> bookmarks)
        {
            List<IWidgetModel> entriesModel = new List<IWidgetModel>();
            for (int i = 0; i < bookmarks.Count; i++)
            {

                entriesModel.Add(new WorldMapBookmarkEntryModel()
                {
                    BookmarkId = bookmarks[i].BookmarkId,
                    BookmarkName = bookmarks[i].BookmarkName,
                    BookmarkCoordinates = bookmarks[i].BookmarkCoordinates,
                    BookmarkType = bookmarks[i].BookmarkType,
                    GoToButtonCallback = BackButtonPressed
                });
            }

            return entriesModel;
        }

        private void BackButtonPressed()
        {
            EventsManager.SendEvent<CloseActiveScreen>(null);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            EventsManager.RemoveListener<WorldMapBookmarksUpdatedEvent>(OnWorldMapBookmarksUpdatedEvent);
            EventsManager.RemoveListener<WorldMapBookmarkFiltersUpdatedEvent>(OnWorldMapBookmarkFiltersUpdatedEvent);
        }

        public override void Dispose()
        {
            // Reactivates the label, which may have been hidden while there were entries, before
            // base disposal.
            _noBookmarksLabelSlot.contentInstance.gameObject.SetActive(true);
            base.Dispose();
        }
    }
}
