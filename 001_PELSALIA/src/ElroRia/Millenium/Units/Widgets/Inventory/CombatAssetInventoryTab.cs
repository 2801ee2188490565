/*
 * Builds a tab that lists combat assets grouped into tiers 1 to 4, and opens a detail screen when
 * one of its own entries is picked. A serialized flag chooses whether the tab reads from the units
 * system or the traps system, and which update event it listens to. Each tier becomes a
 * UnitInventoryTierEntryParameters holding matching lists of entry parameters and ids. The whole
 * list is rebuilt and pushed to the entry list on every relevant update rather than patched in
 * place.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Units.Widgets.Production;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Units.Widgets.Inventory
{
    public class CombatAssetInventoryTab : TabWidget<BuildingScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent TierListSlot;

        [SerializeField] private AssetReference _productionScreenAsset;

        private CombatAssetSystem _combatAssetSystem;
        /// <summary>
        /// The system is resolved on first use and cached, so a later change to _isUnitScreen would
        /// not switch the cached system.
        /// </summary>
        private CombatAssetSystem CombatAssetSystem => _combatAssetSystem ??= _isUnitScreen ? Systems.Get<PELSALIA.Millennium.UnitsSystem>() : Systems.Get<TrapsSystem>();

        [SerializeField]
        private bool _isUnitScreen;

        protected override IPromise InitializeData()
        {
            TierListSlot.Parameters.EntriesParameters = CreateTierParamList();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TierListSlot, TierListSlot.Parameters));
        }

        protected void OnUnitInventoryItemSelectedEvent(UnitInventoryItemSelectedEvent eventData)
        {
            // Every entry is created with this tab as its ScreenSource, so this check ignores
            // selections raised by entries that belong to other widgets.
            if (eventData.ScreenSource == this)
            {
                EventsManager.SendEvent(new OpenScreen().Set(_productionScreenAsset.AssetName, new CombatAssetDetailScreenParameters().Set(eventData.UnitId, 1, 0)));
            }
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<UnitInventoryItemSelectedEvent>(OnUnitInventoryItemSelectedEvent)
                .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
            // Only one inventory update event is subscribed, and it matches the system chosen by
            // _isUnitScreen.
            if (_isUnitScreen)
            {
                this.Listeners()
                    .Add<UnitsUpdatedEvent>(OnUnitsUpdatedEvent);
            }
            else
            {
                this.Listeners()
                    .Add<TrapsUpdatedEvent>(OnTrapsUpdatedEvent);
            }
        }

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            // Task updates are filtered by their type string: a unit tab refreshes only on "UNIT",
            // a trap tab only on "TRAP", and any other type is ignored.
            if ((_isUnitScreen && "UNIT".Equals(eventData.TaskType)) || (!_isUnitScreen && "TRAP".Equals(eventData.TaskType)))
            {
                RefreshListData();
            }
        }

        private void OnUnitsUpdatedEvent(UnitsUpdatedEvent eventData)
        {
            RefreshListData();
        }

        private void OnTrapsUpdatedEvent(TrapsUpdatedEvent eventData)
        {
            RefreshListData();
        }
        protected override void RemoveListeners()
        {
            // RemoveAll also drops the conditional units or traps listener added in AddListeners.
            this.Listeners().RemoveAll();
        }

        protected List<object> CreateTierParamList()
        {
            List<object> unitParamList = new List<object>();

            // Tiers are fixed at 1 through 4 inclusive, and a tier with no assets still yields an
            // entry with empty lists.
            for (int i = 1; i <= 4; i++)
            {
                UnitInventoryTierEntryParameters unitsTier = new UnitInventoryTierEntryParameters()
                {
                    TierLabel = CombatAssetSystem.GetCombatAssetTierLocalizedName(i),
                    UnitEntryParamList = new List<object>(),
                    UnitEntryIdList = new List<int>()
                };

                List<int> unitIdList = CombatAssetSystem.GetCombatAssetByTier(i);

                // Both lists are filled in the same order, so index j of the parameter list and
                // index j of the id list describe the same asset.
                for (int j = 0; j < unitIdList.Count; j++)
                {
                    unitsTier.UnitEntryParamList.Add(new UnitInventoryUnitEntryParameters().Set(this, unitIdList[j]));
                    unitsTier.UnitEntryIdList.Add(unitIdList[j]);
                }

                unitParamList.Add(unitsTier);

            }
            return unitParamList;
        }

        protected void RefreshListData()
        {
            // Rebuilding creates new parameter objects for every entry, and UpdateData then
            // receives the whole new list.
            TierListSlot.Parameters.EntriesParameters = CreateTierParamList();
            TierListSlot.As<EntryList>().UpdateData(TierListSlot.Parameters);
        }
    }
}
