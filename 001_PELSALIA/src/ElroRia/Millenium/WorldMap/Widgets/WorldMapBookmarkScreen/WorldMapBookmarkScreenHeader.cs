/*
 * Filter bar with four toggle buttons: all, friend, enemy and favorite. A dictionary holds an on
 * or off flag for each of the three bookmark types and is reset to all on in InitializeData. Each
 * toggle flips flags, then UpdateEntryListFilters restyles every button and sends the enabled
 * types as a WorldMapBookmarkFiltersUpdatedEvent. The screen passes that event to the bookmark
 * list. The All button has no flag of its own: it counts as selected only while all three types
 * are on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using WidgetSolution.src.Module.Architecture.MVC.Impl.Core.Model;
using WidgetSolution.src.Module.MVCWidget.Impl.Core;

namespace ElroRia.Millenium.WorldMap.Widgets.WorldMapBookmarkScreen
{
    public sealed class WorldMapBookmarkScreenHeader : Widget<WidgetParameters>
    {
        [SlotConstrain(typeof(ExpandingButton))]
        [SerializeField] private ExpandingButtonSlotContent _allFilter = null;

        [SlotConstrain(typeof(ExpandingButton))]
        [SerializeField] private ExpandingButtonSlotContent _friendFilter = null;

        [SlotConstrain(typeof(ExpandingButton))]
        [SerializeField] private ExpandingButtonSlotContent _enemyFilter = null;

        [SlotConstrain(typeof(ExpandingButton))]
        [SerializeField] private ExpandingButtonSlotContent _favoriteFilter = null;

        [SerializeField] private ButtonStyleConfig _normalStyle = null;
        [SerializeField] private ButtonStyleConfig _selectedStyle = null;

        [SerializeField] private ButtonStyleConfig _allNormalStyle = null;
        [SerializeField] private ButtonStyleConfig _allSelectedStyle = null;

        /// <summary>
        /// The indexers below expect all three keys added in InitializeData; a missing key would
        /// throw KeyNotFoundException.
        /// </summary>
        private Dictionary<WorldMapBookmarkType, bool> _filterTypeList = new Dictionary<WorldMapBookmarkType, bool>();
        
        protected override IPromise InitializeData()
        {
            // Cleared first because Dictionary.Add throws on a duplicate key if InitializeData
            // runs again.
            _filterTypeList.Clear();
            _filterTypeList.Add(WorldMapBookmarkType.BOOKMARK_ENEMY, true);
            _filterTypeList.Add(WorldMapBookmarkType.BOOKMARK_FRIEND, true);
            _filterTypeList.Add(WorldMapBookmarkType.BOOKMARK_FAVORITE, true);

            _allFilter.Parameters.Action = AllToggleStateChanged;
            _friendFilter.Parameters.Action = FriendToggleStateChanged;
            _enemyFilter.Parameters.Action = EnemyToggleStateChanged;
            _favoriteFilter.Parameters.Action = FavoriteToggleStateChanged;

            return Promise.All(
                SpawnContentInLayout(_allFilter, _allFilter.Parameters),
                SpawnContentInLayout(_friendFilter, _friendFilter.Parameters),
                SpawnContentInLayout(_enemyFilter, _enemyFilter.Parameters),
                SpawnContentInLayout(_favoriteFilter, _favoriteFilter.Parameters)
                ).Then(PostInit);
        }

        private void PostInit()
        {
            // Sends the first filter event, with all three types, once the buttons exist.
            UpdateEntryListFilters();
        }

        private void setButtonStyle(ExpandingButtonSlotContent content, ButtonStyleConfig style)
        {
            // Compares the configs by reference and skips ApplyParameters when the style has not
            // changed.
            if (content.Parameters.Style == style)
            {
                return;
            }

            content.Parameters.Style = style;
            content.As<ExpandingButton>().ApplyParameters(content.Parameters);
        }

        private void SetFilterStatus(WorldMapBookmarkType toggleType, bool status)
        {
            _filterTypeList[toggleType] = status;
        }

        private void UpdateEntryListFilters()
        {
            // The All button has its own pair of styles, chosen from the derived AllFilterSelected
            // state.
            setButtonStyle(_allFilter, AllFilterSelected ? _allSelectedStyle : _allNormalStyle);
            setButtonStyle(_friendFilter, _filterTypeList[WorldMapBookmarkType.BOOKMARK_FRIEND] ? _selectedStyle : _normalStyle);
            setButtonStyle(_enemyFilter, _filterTypeList[WorldMapBookmarkType.BOOKMARK_ENEMY] ? _selectedStyle : _normalStyle);
            setButtonStyle(_favoriteFilter, _filterTypeList[WorldMapBookmarkType.BOOKMARK_FAVORITE] ? _selectedStyle : _normalStyle);

            // Buttons are restyled before the event is sent, so the header shows the new state
            // even if a listener fails.
            EventsManager.SendEvent(new WorldMapBookmarkFiltersUpdatedEvent().Set(CreateFilterList()));
        }

        /// <summary>
        /// Lists the enabled types, in dictionary enumeration order. When every flag is off, the
        /// list is empty and BookmarkEntryList hides every bookmark row.
        /// </summary>
        public List<WorldMapBookmarkType> CreateFilterList()
        {
            List<WorldMapBookmarkType> types = new List<WorldMapBookmarkType>();

            foreach (var type in _filterTypeList.Keys)
            {
                if (_filterTypeList[type])
                {
                    types.Add(type);
                }
            }

            return types;
        }

        void AllToggleStateChanged()
        {
            // If all three are on, All turns them all off; otherwise it turns them all on. With
            // friend off and the others on, newState is true and all three become on.
            var newState = !this.AllFilterSelected;

            this.SetFilterStatus(WorldMapBookmarkType.BOOKMARK_ENEMY, newState);
            this.SetFilterStatus(WorldMapBookmarkType.BOOKMARK_FRIEND, newState);
            this.SetFilterStatus(WorldMapBookmarkType.BOOKMARK_FAVORITE, newState);

            UpdateEntryListFilters();
        }

        void FriendToggleStateChanged()
        {
            // Flipping one type can change the All style too: from all on, turning friend off
            // makes All use its normal style.
            var newState = !_filterTypeList[WorldMapBookmarkType.BOOKMARK_FRIEND];
            this.SetFilterStatus(WorldMapBookmarkType.BOOKMARK_FRIEND, newState);
            UpdateEntryListFilters();
        }

        void EnemyToggleStateChanged()
        {
            var newState = !_filterTypeList[WorldMapBookmarkType.BOOKMARK_ENEMY];
            this.SetFilterStatus(WorldMapBookmarkType.BOOKMARK_ENEMY, newState);
            UpdateEntryListFilters();
        }

        void FavoriteToggleStateChanged()
        {
            var newState = !_filterTypeList[WorldMapBookmarkType.BOOKMARK_FAVORITE];
            this.SetFilterStatus(WorldMapBookmarkType.BOOKMARK_FAVORITE, newState);
            UpdateEntryListFilters();
        }

        bool AllFilterSelected
        {
            get
            {
                // True only when every flag is true, which with these keys means all three types
                // are on.
                return _filterTypeList.All((entry) => entry.Value == true);
            }
        }
    }
}
