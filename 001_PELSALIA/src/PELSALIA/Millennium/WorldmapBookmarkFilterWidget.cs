/*
 * Four checkboxes keep a list of enabled bookmark types and broadcast it in a
 * WorldMapBookmarkFiltersUpdatedEvent after every change. Each of the three type boxes adds or
 * removes its own type, then sets "All" checked only if the list holds three entries. "All" resets
 * the list to every type or to none and pushes its state onto the three type boxes. The list
 * starts with all three types, the same default the bookmark screen uses.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using MoonshotsShared.UI.Widgets.CheckBox;
using TMPro;
using UnityEngine;


namespace PELSALIA.Millennium
{
    public sealed class WorldmapBookmarkFilterWidget : Widget<WidgetParameters>
    {
        [SerializeField] [SlotConstrain(typeof(CheckBoxImageWidget))]
        public CheckBoxSlotContent FriendsCheckBox;

        [SerializeField] [SlotConstrain(typeof(CheckBoxImageWidget))]
        public CheckBoxSlotContent EnemyCheckBox;

        [SerializeField] [SlotConstrain(typeof(CheckBoxImageWidget))]
        public CheckBoxSlotContent FavoriteCheckBox;

        [SerializeField] [SlotConstrain(typeof(CheckBoxWidget))]
        public CheckBoxSlotContent AllCheckBox;

        private List<WorldMapBookmarkType> _selectedFilters;

        protected override IPromise InitializeData()
        {
            _selectedFilters = new List<WorldMapBookmarkType>()
                {WorldMapBookmarkType.Enemies, WorldMapBookmarkType.Favorites, WorldMapBookmarkType.Friends};

            FavoriteCheckBox.Parameters.OnStateChanged = OnFavoriteStateChanged;
            FriendsCheckBox.Parameters.OnStateChanged = OnFriendsStateChanged;
            EnemyCheckBox.Parameters.OnStateChanged = OnEnemyStateChanged;
            AllCheckBox.Parameters.OnStateChanged = OnAllStateChanged;

            // "All" is spawned first, then Friends, Enemies and Favorites, each waiting for the
            // previous one.
            return Promise.Sequence(() => SpawnContentInLayout(AllCheckBox, AllCheckBox.Parameters),
                () => SpawnContentInLayout(FriendsCheckBox, FriendsCheckBox.Parameters),
                () => SpawnContentInLayout(EnemyCheckBox, EnemyCheckBox.Parameters),
                () => SpawnContentInLayout(FavoriteCheckBox, FavoriteCheckBox.Parameters));
        }

        private void OnStateChanged(WorldMapBookmarkType type, bool state)
        {
            if (state)
            {
                _selectedFilters.Add(type);
            }
            else
            {
                _selectedFilters.Remove(type);
            }

            // The new filter list is broadcast before the "All" box is updated.
            UpdateList();

            // Three entries means every type is enabled while each type appears once. For example,
            // unticking Friends leaves 2, so "All" is unticked.
            var areAllMarked = _selectedFilters.Count == 3;
            AllCheckBox.As<CheckBoxWidget>().SetState(areAllMarked);
        }

        private void OnFavoriteStateChanged(bool state)
        {
            OnStateChanged(WorldMapBookmarkType.Favorites, state);
        }

        private void OnFriendsStateChanged(bool state)
        {
            OnStateChanged(WorldMapBookmarkType.Friends, state);
        }

        private void OnEnemyStateChanged(bool state)
        {
            OnStateChanged(WorldMapBookmarkType.Enemies, state);
        }
        
        private void OnAllStateChanged(bool state)
        {
            // Clearing first means that ticking "All" rebuilds the list with each type exactly
            // once, whatever it held before.
            _selectedFilters.Clear();
            if (state)
            {
                _selectedFilters.Add(WorldMapBookmarkType.Friends);
                _selectedFilters.Add(WorldMapBookmarkType.Favorites);
                _selectedFilters.Add(WorldMapBookmarkType.Enemies);
            }

            // The type boxes are set to match "All", so ticking or unticking it moves all three
            // together.
            FriendsCheckBox.As<CheckBoxImageWidget>().SetState(state);
            EnemyCheckBox.As<CheckBoxImageWidget>().SetState(state);
            FavoriteCheckBox.As<CheckBoxImageWidget>().SetState(state);
            // A single event is sent after the list and every box have been set.
            UpdateList();
        }

        private void UpdateList()
        {
            // The screen replaces its filters with the event's list and rebuilds its entries from
            // it.
            EventsManager.SendEvent(new WorldMapBookmarkFiltersUpdatedEvent().Set(_selectedFilters));
        }
    }
}
