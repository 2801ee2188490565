/*
 * Runs the trap side of the combat-asset system on top of the generic base typed with TrapWod. It
 * subscribes to three server events. Trap list updates go through UpdatePlayerOwnedUnitList and
 * then raise TrapsUpdatedEvent. Trap task updates and removals go to TaskUtilities with the TRAP
 * type string, the TRAPS local-notification type and this system's notification builders. On
 * config load it registers the trap assets. SetTrapStats later fills each trap's relative
 * statistics. Capacity checks add the owned count to the amounts still in trap tasks and compare
 * the sum with the trap-capacity stat.
 */
using System;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Units.Data;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Units
{
    public sealed class TrapsSystem : CombatAssetSystemGeneric<TrapWod>
    {
        // The type of statistic modifier that will be applied to the training/healing amount in the various metadata coefficients. 
        protected override TimeStatModifierType TimeStatModifierType => TimeStatModifierType.TrapConstruction;
        /// <summary>
        /// This task type is turned into a string in GetUsedCapacity to fetch only trap tasks from
        /// the task system.
        /// </summary>
        protected override TaskTypeEnum SystemTaskType => TaskTypeEnum.Trap;
		[SerializeField, NotNull]
        public WodIdAsset NotificationTrapsProductionComplete;
        public override WodIdAsset CombatAssetProductionCompleteNotification => NotificationTrapsProductionComplete;
        [SerializeField, NotNull]
        public WodIdAsset NotificationTrapsProductionCancelled;
        public override WodIdAsset CombatAssetProductionCancelledNotification => NotificationTrapsProductionCancelled;
        [SerializeField, NotNull]
        public WodIdAsset NotificationTrapsDestroyed;
        [SerializeField, NotNull]
        private StatsMetadata _statsMetadata;
        private Func<ITask, int> _completedTaskNotificationIdProvider;
        /// <summary>
        /// Built lazily and then cached, so the same delegate goes to every TaskUtilities call. It
        /// ignores the task and always yields the production-complete notification id.
        /// </summary>
        private Func<ITask, int> CompletedTaskNotificationIdProvider
        {
            get
            {
                if (_completedTaskNotificationIdProvider == null)
                {
                    _completedTaskNotificationIdProvider = task => NotificationTrapsProductionComplete.Id;
                }
                        
                return _completedTaskNotificationIdProvider;
            }
        }

        protected override void AddCheats()
        {
        }

        protected override void AddListeners()
        {
            // The base listeners are registered first, and the trap-specific ones are added to the
            // same listener set.
            base.AddListeners();
			
            this.Listeners()
                .Add<ServerTrapsUpdatedEvent>(OnServerTrapsUpdatedEvent)
                .Add<ServerTrapTasksRemovedEvent>(OnServerTrapTaskRemovedEvent)
                .Add<ServerTrapTasksUpdatedEvent>(OnServerTrapTaskUpdatedEvent);
        }

        private void OnServerTrapTaskUpdatedEvent(ServerTrapTasksUpdatedEvent eventData)
        {
            var taskSystem = Systems.Get<ITaskSystem>();

            // The IsListComplete flag is passed through, so the helper can tell a full task list
            // from a partial one.
            TaskUtilities.AddOrUpdateTasks(eventData.UpdatedTrapTasks, eventData.IsListComplete, taskSystem, "TRAP", Moonshots.Millenium.Notifications.LocalNotificationType.TRAPS, TerminationNotificationBuilder, CompletedTaskNotificationIdProvider);
        }

        private void OnServerTrapTaskRemovedEvent(ServerTrapTasksRemovedEvent eventData)
        {
            var taskSystem = Systems.Get<ITaskSystem>();
            
            TaskUtilities.RemoveTasks(eventData.RemovedTaskIds, eventData.ReasonToRemove, taskSystem, "TRAP", Moonshots.Millenium.Notifications.LocalNotificationType.TRAPS, TerminationNotificationBuilder, CompletedTaskNotificationIdProvider);
        }

        private void OnServerTrapsUpdatedEvent(ServerTrapsUpdatedEvent eventData)
		{
			// IsFullList tells the base method whether the received traps replace the whole owned
			// list or only part of it.
			var success = UpdatePlayerOwnedUnitList(eventData.Traps, eventData.IsFullList);
			
			if (success)
			{
				// Listeners are told only when the owned list actually changed successfully; a
				// failed update raises nothing.
				EventsManager.SendEvent<TrapsUpdatedEvent>(null);
			}       
        }

        protected override void SetGameConfig(GameConfigScriptable config)
        {
            // The base call must run first, because SetAssets reads GameConfig, which the base
            // call sets.
            base.SetGameConfig(config);

            SetAssets(GameConfig.Traps, GameConfig.TrapClasses, _statsMetadata.TrapStatsInit);
        }

        /// <summary>
        /// CombatAssets must already be filled by SetAssets. Each call replaces every trap's
        /// StatisticData with a fresh object rather than adding to it.
        /// </summary>
        public void SetTrapStats()
        {
            // Get the highest and lowest stats for each unit
            StatisticRangeHelper defenseRange = new StatisticRangeHelper();
            StatisticRangeHelper healthRange = new StatisticRangeHelper();

            // Two passes are needed, because a relative percentage can only be computed once every
            // trap's value has widened the range.
            foreach (TrapWod trap in CombatAssets.Values)
            {
                defenseRange.Compare(GetUnitStatValueById(trap.DefenseDamageWodId));

                healthRange.Compare(GetUnitStatValueById(trap.HitPointsWodId));
            }

            // Set the stats as a percent of the total range
            foreach (TrapWod trap in CombatAssets.Values)
            {
                trap.StatisticData = new CombatAssetStatistic();

                trap.StatisticData.AddStat(CombatAssetStatisticStatType.Defense, (defenseRange.GetRelativePercentage(GetUnitStatValueById(trap.DefenseDamageWodId))));
                trap.StatisticData.AddStat(CombatAssetStatisticStatType.Health, healthRange.GetRelativePercentage(GetUnitStatValueById(trap.HitPointsWodId)));

                // A trap whose abilities lack the player power stat has a power of 0.
                var power = trap.Abilities.Find(ability => ability.Id == Systems.Get<MillenniumStatsSystem>().StatsHelper.PlayerPowerWodId);
                // The power stat is the quantity of the matching ability entry. It is an absolute
                // amount, not a percentage of a range like defense and health.
                trap.StatisticData.AddStat(CombatAssetStatisticStatType.Power, power != null ? power.Quantity : 0);
            }
        }

        /// <summary>
        /// The trap id is ignored; every trap is blocked at once when used capacity reaches the
        /// capacity stat.
        /// </summary>
        public override bool IsBlocked(int trapId)
        {
            return GetCapacityPercent() >= 1f;
        }

        public long GetUsedCapacity()
        {
            var taskSystem = Systems.Get<ITaskSystem>();
            // All trap tasks are counted, but only those that are CombatAssetTrainingTask add
            // their ActiveAmount.
            var trapTasks = taskSystem.GetTasksForType(TaskType.EnumToStringType(SystemTaskType));
            
            long producedInTasksCount = 0;

            for (int i = 0; i < trapTasks.Count; i++)
            {
                if (trapTasks[i] is CombatAssetTrainingTask trapTask)
                {
                    producedInTasksCount += trapTask.ActiveAmount;
                }
            }
            
            // For example, 40 owned traps plus 10 still in construction tasks gives 50 used.
            return GetTotalOwnedCount() + producedInTasksCount;
        }

        public float GetCapacityPercent()
        {
			var millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();
            // Capacity comes from the live stat value. The value is cast to float, so the division
            // below is a floating-point division.
            var maxStorage = (float) millenniumStatsSystem.GetStatById(millenniumStatsSystem.StatsHelper.TrapCapacityWodId).Value;
                
            // With 50 used and a capacity of 50 this returns 1.0, which IsBlocked treats as full.
            // A capacity of 0 gives infinity when some traps are used, or NaN when none are, and
            // NaN compares false against 1f.
            return GetUsedCapacity() / maxStorage;
        }
    }
}
