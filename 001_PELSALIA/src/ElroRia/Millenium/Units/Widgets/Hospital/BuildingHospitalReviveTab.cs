/*
 * Building-screen tab where the player picks hospitalized units to revive and starts the revive,
 * either with resources over time or instantly with hard currency. A single map from unit flag to
 * revive count holds the selection. It is seeded from the current hospital task; Queue All, Queue
 * Max and UnitQueuedForRevivalEvent change it; the unit grid, the cost widget and both action
 * buttons read it. Every change ends in UpdateData. UpdateData rebuilds the grid entries, sets the
 * button texts and whether each can be clicked, and switches between the revive cost widget (no
 * running hospital task) and a task-in-progress label (task running).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Scripts.Units.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Data;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Units.Widgets.Inventory;
using ElroRia.Millenium.Units.Widgets.Production;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnitsSystem = PELSALIA.Millennium.UnitsSystem;

namespace ElroRia.Millenium.Units.Widgets.Hospital
{
    public class BuildingHospitalReviveTab:TabWidget<BuildingScreenParameters>
    {
        private UnitsSystem UnitSystem => Systems.Get<UnitsSystem>();

        private MillenniumStatsSystem StatsSystem => Systems.Get<MillenniumStatsSystem>();

        [SerializeField][SlotConstrain(typeof(BuildingHospitalReviveResourcesWidget))] protected BuildingHospitalReviveResourcesWidgetSlotContent ReviveQueueWidget;
        [SerializeField] [SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent TaskInProgressText;
        [SerializeField] [SlotConstrain(typeof(EntryGrid))] protected EntryGridSlotContent Units;
        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent InstantAction;
        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent TimeAction;
        [SerializeField] [SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent ScrollableContentBackground;

        [SerializeField] private AssetReference _unitReviveScreen;
        
        /// <summary>
        /// Created in SetupSelectedUnitsFromHospitalTask, which InitializeData calls first, so the
        /// map exists before any other member reads it. QueueMaxClicked replaces the instance,
        /// which is why UpdateData hands it to the cost widget again each time.
        /// </summary>
        Dictionary<int, long> _unitFlagToReviveCount;

        /// <summary>
        /// Builds one grid entry per hospitalized unit, in the order the units system returns them.
        /// Each entry carries the selected count, or 0 when the flag has no key. The tab passes
        /// itself into each entry; OnUnitInventoryItemSelectedEvent ignores events whose
        /// ScreenSource is another object.
        /// </summary>
        private List<object> GetUnitListParameters()
        {
            List<object> unitListParameters = new List<object>();
            var hospitalizedUnits = UnitSystem.GetHospitalizedUnits();

            for (int i = 0; i < hospitalizedUnits.Count; i++)
            {
                long reviveCount = _unitFlagToReviveCount.ContainsKey(hospitalizedUnits[i])
                    ? _unitFlagToReviveCount[hospitalizedUnits[i]]
                    : 0;
                
                unitListParameters.Add(new UnitInventoryUnitEntryParameters()
                    .Set(this, hospitalizedUnits[i], true,reviveCount));
            }

            return unitListParameters;
        }
        
        protected override IPromise InitializeData()
        {
            // This must run before GetUnitListParameters and before the map is handed to the cost
            // widget, because both read _unitFlagToReviveCount.
            SetupSelectedUnitsFromHospitalTask();
            Units.Parameters.EntriesParameters = GetUnitListParameters();
            
            InstantAction.Parameters.Action = ReviveInstant;
            TimeAction.Parameters.Action = ReviveFree;
            
            ReviveQueueWidget.Parameters.OnQueueAllClicked = QueueAllClicked;
            ReviveQueueWidget.Parameters.OnQueueMaxClicked = QueueMaxClicked;
            ReviveQueueWidget.Parameters.UnitFlagToReviveCount = _unitFlagToReviveCount;
            
            // The cost widget is spawned only if no hospital task is running. The background is
            // spawned before the unit grid, and everything else in parallel. UpdateData runs once
            // all of these have resolved.
            return Promise.All(
                base.InitializeData(),
                UnitSystem.CurrentHospitalTask == null ? SpawnContentInLayout(ReviveQueueWidget, ReviveQueueWidget.Parameters) : Promise.Resolved(),
                Promise.Sequence(()=>SpawnContentInLayout(ScrollableContentBackground,ScrollableContentBackground.Parameters),
                                ()=>SpawnContentInLayout(Units,Units.Parameters)),
                SpawnContentInLayout(InstantAction, InstantAction.Parameters),
                SpawnContentInLayout(TimeAction, TimeAction.Parameters)
            ).Then(() =>
            {
                UpdateData();
            });
        }

        private void QueueMaxClicked()
        {
            // Replaces the map with the units system's maximum affordable selection; the new
            // instance reaches the cost widget through UpdateData.
            _unitFlagToReviveCount = UnitSystem.GetMaxAffordableReviveUnits();
            UpdateData();
        }
        
        private void QueueAllClicked()
        {
            List<int> hospitalizedUnits = UnitSystem.GetHospitalizedUnits();

            // The map is cleared and refilled in place, so each hospitalized unit is queued at its
            // full count: for example, flag 3 with 4 hospitalized and flag 7 with 2 give {3: 4, 7:
            // 2}.
            _unitFlagToReviveCount.Clear();
            
            for (int i = 0; i < hospitalizedUnits.Count; i++)
            {
                long count = UnitSystem.GetHospitalizedCount(hospitalizedUnits[i]);
                _unitFlagToReviveCount[hospitalizedUnits[i]] = count;
            }
            UpdateData();
        }
        
        private void ReviveInstant()
        {
            ReviveUnits(true);
        }
        
        private void ReviveFree()
        {
            ReviveUnits(false);
        }

        /// <summary>
        /// Only flags with a positive count become QuantityItemWod entries. The instant cost is
        /// priced from the whole map, and the instant event is sent only from the callback handed
        /// to the currency system. The timed path sends its event directly.
        /// </summary>
        private void ReviveUnits(bool instant)
        {
            List<QuantityItemWod> unitsToRevive = new List<QuantityItemWod>();

            foreach (int unitId in _unitFlagToReviveCount.Keys)
            {
                if (_unitFlagToReviveCount[unitId] > 0)
                    unitsToRevive.Add(new QuantityItemWod(unitId,_unitFlagToReviveCount[unitId]));
            }

            if (instant)
            {
                Systems.Get<CurrencySystem>().TryHardCurrencyActionWithCost(
                    UnitSystem.GetInstantUnitsReviveCost(_unitFlagToReviveCount),
                    () =>
                    {
                        EventsManager.SendEvent(new UnitsRevivalEvent().Set(unitsToRevive, true));
                    },
                    HardCurrencyActionType.HealNow);
            }
            else
            {
                EventsManager.SendEvent(new UnitsRevivalEvent().Set(unitsToRevive, false));
            }
        }
        
        /// <summary>
        /// Opens the revive detail screen for a tapped unit, but only for entries from this tab and
        /// only while no hospital task is running. The screen receives the unit id, its selected
        /// amount and the total selected across all units.
        /// </summary>
        void OnUnitInventoryItemSelectedEvent(UnitInventoryItemSelectedEvent eventData)
        {
            if(eventData.ScreenSource != this)
                return;
            
            if(UnitSystem.CurrentHospitalTask != null)
                return;

            // The indexer needs the flag to be a key. SetupSelectedUnitsFromHospitalTask adds
            // every unit that was hospitalized when it last ran.
            long amount = _unitFlagToReviveCount[eventData.UnitId];
            CombatAssetDetailScreenParameters screenParameters = new CombatAssetDetailScreenParameters().Set(eventData.UnitId,amount, GetUnitTotalReviveCount()).SetDestroyable(false);
            
            EventsManager.SendEvent(new OpenScreen().Set(_unitReviveScreen.AssetName, screenParameters));
        }

        /// <summary>
        /// Rebuilds the selection from scratch. Each hospitalized unit gets the amount the running
        /// task holds for it, or 0 when there is no task, so any manual selection is discarded.
        /// </summary>
        private void SetupSelectedUnitsFromHospitalTask()
        {
            List<int> hospitalizedUnits = UnitSystem.GetHospitalizedUnits();
            HospitalTask task = UnitSystem.CurrentHospitalTask;
            _unitFlagToReviveCount = new Dictionary<int, long>();
            
            for (int i = 0; i < hospitalizedUnits.Count; i++)
            {
                int amount = task != null ? task.GetUnitAmount(hospitalizedUnits[i]) : 0;
                _unitFlagToReviveCount[hospitalizedUnits[i]] = amount;
            }
        }

        void OnUnitsHospitalizedUpdatedEvent(UnitsHospitalizedUpdatedEvent eventData)
        {
            // When hospitalized counts change, the selection is reset to match the task rather
            // than kept.
            SetupSelectedUnitsFromHospitalTask();
            UpdateData();
        }

        public void UpdateData()
        {
            Units.Parameters.EntriesParameters = GetUnitListParameters();
            Units.As<EntryGrid>().UpdateData(Units.Parameters);
            
            // The timed revive needs a positive selection, affordable resource costs and no
            // running task.
            bool canPay = StatsSystem.CanAffordResourceCosts(UnitSystem.GetReviveCosts(_unitFlagToReviveCount));
            TimeAction.As<DefaultButtonWidget>().Interactable = GetUnitTotalReviveCount()>0 && canPay && UnitSystem.CurrentHospitalTask == null;

            // While a task runs, both button texts are empty.
            string timeActionText = UnitSystem.CurrentHospitalTask == null ? UnitSystem.GetUnitsReviveTime(_unitFlagToReviveCount).ToTimeString() : string.Empty;
            TimeAction.As<DefaultButtonWidget>().SetInlineText(timeActionText);

            string instantActionText = UnitSystem.CurrentHospitalTask == null ? UnitSystem.GetInstantUnitsReviveCost(_unitFlagToReviveCount).ToQuantityString() :string.Empty;
            InstantAction.As<DefaultButtonWidget>().SetInlineText(instantActionText);
            // Unlike the timed button, instant revive does not depend on canPay.
            InstantAction.As<DefaultButtonWidget>().Interactable = UnitSystem.CurrentHospitalTask == null && GetUnitTotalReviveCount()>0;

            // Reassigned on every call because QueueMaxClicked swaps the map instance.
            ReviveQueueWidget.Parameters.CanUseMaxAffordableReviveUnits = CanUseMaxAffordableReviveUnits();
            ReviveQueueWidget.Parameters.UnitFlagToReviveCount = _unitFlagToReviveCount;
            
            // With no task, the cost widget is spawned if missing or otherwise updated with the
            // new parameters, and the in-progress label is removed. With a task, the reverse
            // happens, so the two widgets alternate with the task state.
            if (UnitSystem.CurrentHospitalTask == null)
            {
                if (ReviveQueueWidget.As<Widget>() == null)
                {
                    SpawnContentInLayout(ReviveQueueWidget, ReviveQueueWidget.Parameters);
                }
                else
                {
                    ReviveQueueWidget.As<BuildingHospitalReviveResourcesWidget>().ApplyParameters(ReviveQueueWidget.Parameters);
                }
                
                if (TaskInProgressText.As<Widget>() != null)
                {
                    TaskInProgressText.Dispose();
                }
            }
            else
            {
                if (ReviveQueueWidget.As<Widget>() != null)
                    ReviveQueueWidget.Dispose();

                if (TaskInProgressText.As<Widget>() == null)
                {
                    SpawnContentInLayout(TaskInProgressText, TaskInProgressText.Parameters);
                }
            }
        }

        /// <summary>
        /// RemoveListeners clears all three handlers with RemoveAll.
        /// </summary>
        protected override void AddListeners()
        {
            this.Listeners()
                .Add<UnitInventoryItemSelectedEvent>(OnUnitInventoryItemSelectedEvent)
                .Add<UnitsHospitalizedUpdatedEvent>(OnUnitsHospitalizedUpdatedEvent)
                .Add<UnitQueuedForRevivalEvent>(OnUnitQueuedForRevival);
        }

        private void OnUnitQueuedForRevival(UnitQueuedForRevivalEvent eventData)
        {
            // Overwrites the count for one unit flag, adding the key if it is absent, and then
            // redraws.
            _unitFlagToReviveCount[eventData.UnitId] = eventData.Amount;
            UpdateData();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Sum of all selected counts; 0 for an empty map.
        /// </summary>
        private long GetUnitTotalReviveCount()
        {
            long totalReviveCount = 0;
            foreach (var count in _unitFlagToReviveCount.Values)
            {
                totalReviveCount += count;
            }
            return totalReviveCount;
        }

        /// <summary>
        /// True when the maximum affordable selection contains at least one unit: for example, {3:
        /// 0, 7: 0} gives false.
        /// </summary>
        private bool CanUseMaxAffordableReviveUnits()
        {
            var maxAffordableReviveUnits = UnitSystem.GetMaxAffordableReviveUnits();
            long totalUnits = 0;
            foreach (var count in maxAffordableReviveUnits)
            {
                totalUnits += count.Value;
            }

            return totalUnits > 0;
        }
    }
}
