/*
 * Shows the viewed player's profile stats as a category list. On init, the list spawns and is
 * filled from the profile system's last stats if any exist. Every later profile query reply
 * replaces the entries with that reply's stats. Dispose clears the padding that was added on init.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileStatsTab : TabWidget<PlayerProfileScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(CategoryEntryList))]
        protected CategoryEntryListSlotContent StatSetList;
        protected override IPromise InitializeData()
        {
            return Promise
                .Sequence(
                    () => base.InitializeData(),
                    () => SpawnContentInLayout(StatSetList, StatSetList.Parameters)
                );
        }

        /// <summary>
        /// Padding and entries are applied before base.OnInitialized runs. Unlike the boost tab,
        /// cached stats are used directly instead of being recalculated.
        /// </summary>
        public override void OnInitialized()
        {
            var padding = StatSetList.contentInstance.GetComponent<LayoutGroup>().padding;
            padding.bottom = 50;

            var profileSystem = Systems.Get<PlayerProfileSystem>();
            if (profileSystem.LastProfileStats != null)
            {
                UpdateEntries(profileSystem.LastProfileStats);
            }
            base.OnInitialized();
        }

        public override void Dispose()
        {
            var padding = StatSetList.contentInstance.GetComponent<LayoutGroup>().padding;
            padding.bottom = 0;
            base.Dispose();
        }

        protected override void AddListeners()
        {
            this.Listeners().Add<PlayerProfileQueryReceivedEvent>(OnProfileParamsReceived);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        private void OnProfileParamsReceived(PlayerProfileQueryReceivedEvent eventData)
        {
            // Each reply replaces all entries with the stats carried in the event.
            UpdateEntries(eventData.Data.ProfileStats);
        }

        private void UpdateEntries(List<IValueStat> statList)
        {
            // Only the PlayerStat category is built.
            var typeListStat = new List<ProfileStatsAndBoostType>(){ProfileStatsAndBoostType.PlayerStat};
            var entryParameters = Systems.Get<PlayerProfileSystem>().CreateStatSetEntries(statList, typeListStat, StatSetList.Parameters.CategoryItemPrefab);
            StatSetList.Parameters.EntriesParameters = entryParameters;

            // Entries are stored on the parameters in every case. The widget is updated only when
            // its content instance exists, and Unity's object check also treats a destroyed
            // instance as absent.
            if (StatSetList.contentInstance)
            {
                StatSetList.As<CategoryEntryList>().UpdateData(StatSetList.Parameters);
            }
        }
    }
}
