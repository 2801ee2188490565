/*
 * Shows the local player's boost stats as a category list next to a widget for choosing which
 * stat-modifier sources count. InitializeData clears any earlier source choice and spawns the list
 * and then the sources widget. OnInitialized fills the list if profile stats have already arrived.
 * After that, profile and stat events rebuild the list with the current source choice.
 * OnSourcesChanged stores the set the user picks so that later refreshes keep using it.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileBoostsTab : TabWidget<PlayerProfileScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(CategoryEntryList))]
        protected CategoryEntryListSlotContent StatSetList;

        [SerializeField, SlotConstrain(typeof(StatModifierSourcesWidget))]
        protected SlotContent StatModifierSources;

        private ProfileStatsCalculationSystem _profileStatsCalculationSystem;

        /// <summary>
        /// Last source set chosen in the sources widget. It is passed to every later recalculation
        /// and is null until the user picks one.
        /// </summary>
        private HashSet<string> _selectedSources;

        protected override void Awake()
        {
            _profileStatsCalculationSystem = Systems.Get<ProfileStatsCalculationSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // Cleared on each initialization so that a filter from an earlier opening of the tab
            // is not applied on reopen.
            _selectedSources = null;
            var sourcesParameters = new StatModifierSourcesParameters()
            {
                OnSourcesChanged = OnSourcesChanged,
                Sources = _profileStatsCalculationSystem.GetSources()
            };

            // Sequence runs these steps in order: base setup, then the stat list, then the sources
            // widget.
            return Promise
                .Sequence(
                    () => base.InitializeData(),
                    () => SpawnContentInLayout(StatSetList, StatSetList.Parameters),
                    () => SpawnContentInLayout(StatModifierSources, sourcesParameters)
                );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Bottom padding is set on the spawned list's LayoutGroup. Dispose puts it back to 0,
            // so the change does not remain on that layout after the tab closes.
            var padding = StatSetList.contentInstance.GetComponent<LayoutGroup>().padding;
            padding.bottom = 50;

            var profileSystem = Systems.Get<PlayerProfileSystem>();
            // LastProfileStats only gates the fill. The entries come from the calculation system
            // with no source set, because the selection was just cleared.
            if (profileSystem.LastProfileStats != null)
            {
                UpdateEntries(_profileStatsCalculationSystem.GetProfileStats(ProfileStatsAndBoostType.PlayerBoost));
            }
        }

        public override void Dispose()
        {
            var padding = StatSetList.contentInstance.GetComponent<LayoutGroup>().padding;
            padding.bottom = 0;
            base.Dispose();
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<PlayerProfileQueryReceivedEvent>(_ => UpdateStats())
                .Add<StatsUpdatedEvent>(_ => UpdateStats());

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        void UpdateStats()
        {
            // Passes the stored selection so that event-driven refreshes keep the user's source
            // filter.
            UpdateEntries(_profileStatsCalculationSystem.GetProfileStats(ProfileStatsAndBoostType.PlayerBoost, _selectedSources));
        }

        /// <summary>
        /// Recomputes boosts counting only the given sources. Later refreshes reuse the last given set.
        /// </summary>
        void OnSourcesChanged(HashSet<string> sources)
        {
            _selectedSources = sources;
            UpdateEntries(_profileStatsCalculationSystem.GetProfileStats(ProfileStatsAndBoostType.PlayerBoost, sources));
        }

        private void UpdateEntries(List<StatDisplayEntry> statList)
        {
            // Only the PlayerBoost category is built, and the result replaces the list's entries
            // through UpdateData.
            var typeListBoost = new List<ProfileStatsAndBoostType>(){ProfileStatsAndBoostType.PlayerBoost};
            var entryParameters = Systems.Get<PlayerProfileSystem>()
                .CreateStatSetEntries(statList, typeListBoost, StatSetList.Parameters.CategoryItemPrefab);
            StatSetList.Parameters.EntriesParameters = entryParameters;
            StatSetList.As<CategoryEntryList>().UpdateData(StatSetList.Parameters);
        }
    }
}
