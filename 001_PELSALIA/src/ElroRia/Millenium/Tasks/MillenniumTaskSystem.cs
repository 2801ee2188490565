/*
 * Keeps the client's active timed tasks in step with server events and tracks which of them
 * already received alliance help. Handlers registered at awake turn march, mission, hospital,
 * crafting, help and replace-all updates into calls on the base TaskSystem. Most of these go
 * through OnTaskUpdated or OnTaskTypeUpdated, which first run UpdateHelpRequested. A dictionary
 * from task unique id to alliance id, shared by those paths, remembers under which alliance a task
 * was seen as helped or not eligible, so the flag comes back only while the player stays in that
 * alliance. Completed tasks fan out into refresh events chosen by task type, while other systems
 * are resolved in PostAwakeSystem and the game config arrives later through a download callback.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Missions;
using Com.Elroria.Millennium.Protobuf.Research;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Crafting;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Research.Data;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.Units.Data;
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using AddOrUpdateTasksEvent = PELSALIA.Millennium.Tasks.AddOrUpdateTasksEvent;

namespace ElroRia.Millenium.Tasks
{
    public sealed class MillenniumTaskSystem : TaskSystem
    {
        [SerializeField]
        private ScriptableSecondQueueTaskOrder _secondQueueTaskOrder;
        /// <summary>
        /// Task unique id to the alliance id under which the task was last recorded as helped or
        /// not eligible for help. It is cleared on reset, and an entry is dropped when its task is
        /// removed silently.
        /// </summary>
        private readonly Dictionary<string, long> _taskRequestedForHelpInAllianceMap = new Dictionary<string, long>();

        [SerializeField]
        public AssetReference TimeSkipScreen;

        [SerializeField]
        private ScriptableTaskType[] _supportedTaskTypes;

        private AllianceSystem _allianceSystem;

        private LocalizationSystem _localizationSystem;

        private IAffixesHolder _affixesHolder;

        /// <summary>
        /// Only reset to true in ResetTasks here; nothing else in this class reads or writes it.
        /// </summary>
        public bool IsCollapsed = true;

        /// <summary>
        /// Reads the downloaded config, so OnConfigDownloaded must have set Config first; before
        /// that Config is null and this throws a NullReferenceException.
        /// </summary>
        public int FreeSkipTimeInSeconds => Config.GameConfig.TaskActionFreeSkipSeconds;

        public ScriptableSecondQueueTaskOrder SecondQueueTaskOrder => _secondQueueTaskOrder;
        
        private GameConfigScriptable Config { get; set; }
        public override void AwakeSystem()
        {
            base.AwakeSystem();
            // Starts from an empty task state before any listener can deliver updates.
            ResetTasks();

            AddListeners();
        }

        /// <summary>
        /// Copies the serialized task type assets into a fresh ITaskType array of the same length,
        /// one entry per asset in inspector order.
        /// </summary>
        protected override IList<ITaskType> ReadTaskTypes()
        {
            ITaskType[] types = new ITaskType[_supportedTaskTypes.Length];
            for (int i = 0; i < _supportedTaskTypes.Length; i++)
                types[i] = _supportedTaskTypes[i];
            return types;
        }

        public override void PostAwakeSystem()
        {
            base.PostAwakeSystem();
            
            // These systems are resolved here rather than in AwakeSystem. UpdateHelpRequested and
            // GetQueueIsFullForTaskDesc read them, so task updates must not reach those methods
            // before this runs.
            _localizationSystem = Systems.Get<LocalizationSystem>();
            _allianceSystem = Systems.Get<AllianceSystem>();
            _affixesHolder = Systems.Get<IAffixesHolder>();

            Systems.Get<MillenniumBalancingSystem>()
                .AddOnConfigDownloadedCallback(OnConfigDownloaded);
        }

        private void AddListeners()
        {
            // Leaving and disbanding an alliance share one handler; every handler registered here
            // is removed again in OnDestroy.
            this.Listeners()
                .Add<ConnectionLostEvent>(OnConnectionLostEvent)
                .Add<TimeSkipTaskEvent>(OnTimeSkipTaskEvent)
                .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
                .Add<UnitsHospitalizedUpdatedEvent>(OnUnitsHospitalizedUpdatedEvent)
                .Add<OwnAllianceHelpsUpdatedEvent>(OnOwnAllianceHelpsUpdatedEvent)
                .Add<AllianceLeftEvent>(OnAllianceLeftDisbandedEvent)
                .Add<DisbandedAllianceEvent>(OnAllianceLeftDisbandedEvent)
                .Add<PauseTaskWidgetUpdateEvent>(OnPauseTaskWidgetUpdates)
                .Add<MissionsUpdatedEvent>(OnMissionsUpdatedEvent)
                .Add<CraftingTaskUpdatedEvent>(OnCraftingTaskUpdatedEvent)
                .Add<ReplaceAllTasksOfTypeEvent>(OnReplaceAllTasksOfTypeEvent)
                .Add<AddOrUpdateTasksEvent>(OnAddOrUpdateTasksEvent);
        }

        /// <summary>
        /// Runs on awake and on connection loss, dropping the help map together with all active
        /// tasks so old help flags cannot outlive a reconnect.
        /// </summary>
        protected override void ResetTasks()
        {
            base.ResetTasks();
            _taskRequestedForHelpInAllianceMap.Clear();
            ActiveTasks.Clear();
            IsCollapsed = true;

        }

        /// <summary>
        /// Stores the config each time it is downloaded; FreeSkipTimeInSeconds reads it.
        /// </summary>
        private void OnConfigDownloaded(GameConfigScriptable config)
        {
            Config = config;
        }

        /// <summary>
        /// Maps each finished task type to the refresh event its owning system needs; MARCH and
        /// unknown types get none. Whatever the type, ActiveTaskCompletedEvent is then sent,
        /// followed by hero XP and player stats requests when the task implements those interfaces.
        /// </summary>
        protected override void OnTaskCompleted(ITask task)
        {
            switch (task.Type)
            {
                case "BUILDING":
                    if (task is IBuildingTask buildingTask)
                        EventsManager.SendEvent(new CompleteConstructionEvent().Set(buildingTask.WodSlotId));
                    break;
                case "UNIT":
                case "TRAP":
                case "HOSPITAL":
                    EventsManager.SendEvent<UpdateUnitsInventoryEvent>(null);
                    break;
                case "RESEARCH":
                    EventsManager.SendEvent<ResearchQueryEvent>(null);
                    break;
                case "DAILYMISSION":
                    // Mission tasks are cast directly, so any task typed DAILYMISSION or
                    // ALLIANCEMISSION must be a MissionTask or the cast throws.
                    EventsManager.SendEvent(new CompleteMissionEvent().Set(task.UniqueIdPerType));
                    EventsManager.SendEvent(new MissionTaskUpdatedEvent().Set("DAILYMISSION", (MissionTask)task));
                    break;
                case "ALLIANCEMISSION":
                    EventsManager.SendEvent(new CompleteMissionEvent().Set(task.UniqueIdPerType));
                    EventsManager.SendEvent(new MissionTaskUpdatedEvent().Set("ALLIANCEMISSION", (MissionTask)task));
                    break;
                case "MARCH":
                    break;
                case "CRAFTING":
                    EventsManager.SendEvent<UpdatePlayerInventoryEvent>(null);
                    break;
            }
            
            EventsManager.SendEvent(new ActiveTaskCompletedEvent().Set(task.Type, task.UniqueIdPerType));
            
            if (task is IHeroXpGrantedTask)
            {
                var heroTask = task as IHeroXpGrantedTask;
                EventsManager.SendEvent(new CheckHeroXpGrantedEvent().Set(heroTask.XpGranted));
            }
            
            if (task is IPlayerStatsChangedTask)
            {
                EventsManager.SendEvent<PlayerStatsRequestEvent>(null);
            }
        }

        protected override void OnTaskUpdated(ITask task)
        {
            CodeContract.RequireNotNull(task);
            // Help state is applied to the received task before the base class handles it, so the
            // flag it carries is already final.
            UpdateHelpRequested(task.UniqueId, task);
            base.OnTaskUpdated(task);
        }
        
        protected override void OnTaskTypeUpdated(string taskTypeId, ITask task)
        {
            if (task != null)
                UpdateHelpRequested(task.UniqueId, task);
            else
            {
                // With no task given, the type's closest-to-expire task stands in so its help
                // state is still refreshed.
                var exampleTask = GetClosestTaskToExpireByType(taskTypeId);
                if (exampleTask != null)
                    UpdateHelpRequested(exampleTask.UniqueId, exampleTask);
            }

            base.OnTaskTypeUpdated(taskTypeId, task);
        }

        protected override void RemoveTaskSilently(string uniqueTaskIdentifier)
        {
            base.RemoveTaskSilently(uniqueTaskIdentifier);
            // Silent removal also forgets the alliance the task was helped under.
            _taskRequestedForHelpInAllianceMap.Remove(uniqueTaskIdentifier);
        }

        private void OnConnectionLostEvent(ConnectionLostEvent eventData)
        {
            ResetTasks();
        }

        /// <summary>
        /// One help entry can carry a building, a hospital and a research task. Each is mapped to
        /// its unique id with the matching type string and applied only if such a task is active;
        /// the rest are ignored.
        /// </summary>
        private void OnOwnAllianceHelpsUpdatedEvent(OwnAllianceHelpsUpdatedEvent eventData)
        {
            List<AllianceHelp> allianceHelps = eventData.AllianceHelps;
            for (int i = 0; i < allianceHelps.Count; i++)
            {
                AllianceHelp help = allianceHelps[i];
                if (help.BuildingTask != null)
                {
                    string uniqueId = TaskType.CreateUniqueIdFrom("BUILDING", help.BuildingTask.Id);
                    ITask task = GetActiveTaskById(uniqueId);
                    if (task != null)
                        ApplyHelpToTask(task, help.BuildingTask.TaskDuration.SecondsUntilEnd);
                }

                if (help.HospitalsTask != null)
                {
                    string uniqueId = TaskType.CreateUniqueIdFrom("HOSPITAL", help.HospitalsTask.Id);
                    ITask task = GetActiveTaskById(uniqueId);
                    if (task != null)
                        ApplyHelpToTask(task, help.HospitalsTask.TaskDuration.SecondsUntilEnd);
                }

                if (help.ResearchTask != null)
                {
                    string uniqueId = TaskType.CreateUniqueIdFrom("RESEARCH", help.ResearchTask.Id);
                    ITask task = GetActiveTaskById(uniqueId);
                    if (task != null)
                        ApplyHelpToTask(task, help.ResearchTask.TaskDuration.SecondsUntilEnd);
                }
            }
        }

        private void ApplyHelpToTask(ITask task, long secondsLeftForTaskToFinish)
        {
            // The server's remaining seconds replace the local countdown. OnTaskUpdated then sees
            // the stored task as helped, so UpdateHelpRequested records the current alliance id
            // for it if it had no entry or one for the same alliance.
            task.SecondsLeft = secondsLeftForTaskToFinish;
            if (task is IAllianceHelpEligibleTask helpEligibleTask)
                helpEligibleTask.HasRequestedHelp = true;
            OnTaskUpdated(task);
        }


        private void OnAllianceLeftDisbandedEvent(GameEvent eventData)
        {
            // Clears the help flag on every eligible active task. The help map keeps its entries,
            // so UpdateHelpRequested restores the flag later only if the task was recorded under
            // the alliance id current at that time.
            IList<ITask> tasks = GetAllActiveTasks();
            for (int i = 0; i < tasks.Count; i++)
            {
                ITask task = tasks[i];
                if (task is IAllianceHelpEligibleTask allianceHelpEligibleTask)
                {
                    allianceHelpEligibleTask.HasRequestedHelp = false;
                    OnTaskUpdated(task);
                }
            }
        }

        /// <summary>
        /// Rule: the received task is marked helped only when the map holds the current alliance id
        /// for it. The map is set when the stored task is already helped or not eligible under the
        /// same alliance or with no entry yet, or when the received task cannot request help. A missing entry counts as
        /// -1.
        /// </summary>
        private void UpdateHelpRequested(string uniqueTaskId, ITask receivedTask)
        {
            ITask task = GetActiveTaskById(uniqueTaskId);
            IAllianceHelpEligibleTask helpEligibleTask = task as IAllianceHelpEligibleTask;
            CodeContract.RequireNotNull(receivedTask);
            IAllianceHelpEligibleTask helpEligibleReceivedTask = receivedTask as IAllianceHelpEligibleTask;

            // Example: the map holds 5 for a task and the player is now in alliance 7. The
            // stored-task branch fails because 5 is neither -1 nor 7, so the entry stays 5 unless
            // the received task cannot request help. The second check then leaves the flag unset
            // because 5 is not 7.
            if (!_taskRequestedForHelpInAllianceMap.TryGetValue(uniqueTaskId, out long lastTaskHelpRequestAllianceId))
                lastTaskHelpRequestAllianceId = -1;

            var allianceId = _allianceSystem.AllianceId;
            // && binds tighter than ||, so this reads as (stored task eligible, entry missing or
            // same alliance, and helped or not requestable) or (received task eligible but unable
            // to request help).
            if (helpEligibleTask != null && (lastTaskHelpRequestAllianceId == -1 || allianceId == lastTaskHelpRequestAllianceId) &&
                (helpEligibleTask.HasRequestedHelp || !helpEligibleTask.CanRequestHelp) ||
                helpEligibleReceivedTask != null && !helpEligibleReceivedTask.CanRequestHelp)
            {
                _taskRequestedForHelpInAllianceMap[uniqueTaskId] = allianceId;
            }

            // Only ever sets the flag to true; a received task that already carries the flag keeps
            // it even when the map holds another alliance.
            if (helpEligibleReceivedTask != null &&
                _taskRequestedForHelpInAllianceMap.TryGetValue(receivedTask.UniqueId, out lastTaskHelpRequestAllianceId) &&
                lastTaskHelpRequestAllianceId == allianceId)
            {
                helpEligibleReceivedTask.HasRequestedHelp = true;
            }
        }

        private void OnDestroy()
        {
            // Unregisters every listener added in AddListeners.
            this.Listeners().RemoveAll();
        }
        
        /// <summary>
        /// Returns null when no active task has this march id or the task found is not a MarchTask.
        /// </summary>
        public MarchTask GetMarchTask(long marchId)
        {
            ITaskType taskType = GetTaskTypeById("MARCH");
            string uniqueId = taskType.GetUniqueIdentifierFromUniqueTypeIdentifier(marchId);
            ITask task = GetActiveTaskById(uniqueId);
            return task as MarchTask;
        }

        private MarchTask CreateAndAddTaskForMarch(March march)
        {
            MarchTask marchTask = null;
            // Only marches in status MIS that have not yet reached their duration get a task.
            // Others return null, which OnMarchesUpdatedEvent treats as the task being gone.
            if (march.Status == MarchStatus.MIS && march.DurationData.SecondsDuration > march.DurationData.SecondsSinceStart)
            {
                MarchSystem marchSystem = Systems.Get<MarchSystem>();
                bool isConvoyWithTopSpeed = false;
                if (march.MovementData != null)
                {
                    var currentTilesPerHour = marchSystem.MarchMovementHelper.GetMarchTilesPerHour(march);
                    // A march counts as top speed when its current tiles per hour reach MaxSpeed
                    // or lie within float tolerance of it; with no movement data it stays false.
                    var speedThresholdReached = (float)currentTilesPerHour >= march.MovementData.MaxSpeed;
                    var speedRoughlyEqualsMax = Mathf.Approximately((float)currentTilesPerHour, march.MovementData.MaxSpeed);
                    isConvoyWithTopSpeed = speedThresholdReached || speedRoughlyEqualsMax;
                }

                // Example: duration 600 and 150 seconds since start give SecondsUntilEnd 450.
                marchTask = new MarchTask(march.MarchData.Id,
                    new TaskDuration()
                    {
                        SecondsDuration = march.DurationData.SecondsDuration,
                        SecondsUntilEnd = (int)(march.DurationData.SecondsDuration - march.DurationData.SecondsSinceStart)
                    }, marchSystem.IsMarchReturning(march), marchSystem.GetTargetPosition(march),
                    march.MarchData.OwningBaseId, isConvoyWithTopSpeed);
                AddActiveTask(marchTask);
            }

            return marchTask;
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            // Updates that do not touch the player's own marches are ignored.
            if (!eventData.PlayerMarchesUpdated)
                return;

            var marchSystem = Systems.Get<MarchSystem>();
            for (int i = 0; i < eventData.RemovedMarches.Count; i++)
            {
                // Every removed march found in the old snapshot and owned by the player is
                // reported as completed, with -1 as the per-type id when no task existed for it.
                if (eventData.OldMarches.TryGetValue(eventData.RemovedMarches[i].MarchId, out March removedMarch))
                {
                    if (marchSystem.IsPlayerMarch(removedMarch))
                    {
                        var removedTask = GetMarchTask(removedMarch.MarchData.Id);
                        EventsManager.SendEvent(new ActiveTaskCompletedEvent().Set("MARCH", removedTask != null ? removedTask.UniqueIdPerType : -1));
                    }
                }
            }

            List<March> allPlayerMarches = marchSystem.GetPlayerMarches();
            IList<ITask> marchTasks = GetTasksForType("MARCH");
            // Each existing march task is rebuilt from the player march with the same id. That
            // march is then taken out of the list so the final loop does not add it twice. A task
            // with no matching march, or whose march no longer qualifies, is removed.
            for (int i = 0; i < marchTasks.Count; i++)
            {
                MarchTask updatedOrNewTask = null;
                ITask task = marchTasks[i];
                for (int j = 0; j < allPlayerMarches.Count; j++)
                {
                    if (allPlayerMarches[j].MarchData.Id == task.UniqueIdPerType)
                    {
                        updatedOrNewTask = CreateAndAddTaskForMarch(allPlayerMarches[j]);
                        allPlayerMarches.RemoveAt(j);
                        break;
                    }
                }

                if (updatedOrNewTask == null)
                {
                    RemoveTask(task.UniqueId);
                }
            }

            // Marches left over had no task yet and get new ones.
            for (int i = 0; i < allPlayerMarches.Count; i++)
            {
                CreateAndAddTaskForMarch(allPlayerMarches[i]);
            }
        }

        private void OnMissionsUpdatedEvent(MissionsUpdatedEvent eventData)
        {
            List<MissionData> missions = Systems.Get<QuestsSystem>().QuestMissionsHandler.
                GetMissionsByTypeAndState(eventData.MissionType, MissionState.Started);

            // Each started mission is offered as a task; CreateTaskForMission returns null unless
            // the mission ends sooner than the type's current closest task.
            if (missions.Count > 0)
            {
                for (int i = 0; i < missions.Count; i++)
                {
                    MissionTask task = CreateTaskForMission(missions[i]);
                    if(task != null)
                        OnTaskUpdated(task);
                }
            }
            else
            {
                // With no running missions the type is refreshed with a null task, so the base
                // class can notice that it now has no tasks.
                var taskType = ConvertMissionTypeToTaskType(eventData.MissionType);
                OnTaskTypeUpdated(taskType, null);
            }
        }

        public string ConvertMissionTypeToTaskType(MissionType missionType)
        {
            // Every mission type other than ALLIANCEMISSION maps to DAILYMISSION.
            return missionType == MissionType.ALLIANCEMISSION ? "ALLIANCEMISSION" : "DAILYMISSION";
        }
        
        private MissionTask CreateTaskForMission(MissionData mission)
        {
            string taskType = ConvertMissionTypeToTaskType(mission.Type);
            // The direct cast requires every active task of this type to be a MissionTask.
            MissionTask activeTask = (MissionTask)GetClosestTaskToExpireByType(taskType);
            MissionTask task = null;
            
            // A task is built only when the remaining time lies between 0 and the duration,
            // inclusive; otherwise task stays null.
            if (mission.SecondsRemaining <= mission.Duration && mission.SecondsRemaining >= 0)
            {
                task = new MissionTask(mission.Id, mission.Type, new TaskDuration()
                {
                    SecondsDuration = mission.Duration,
                    SecondsUntilEnd = mission.SecondsRemaining
                }, mission.Quality);
            }
            
            // Example: the active task has 300 seconds left. A mission with 200 remaining is
            // returned, while one with 300 or more yields null, so only a mission ending sooner
            // replaces it.
            if (activeTask != null)
            {
                if (mission.SecondsRemaining < activeTask.SecondsLeft)
                    return task;
            }
            else
            {
                return task;
            }

            return null;
        }
        
        private void OnUnitsHospitalizedUpdatedEvent(UnitsHospitalizedUpdatedEvent eventData)
        {
            OnTaskTypeUpdated("HOSPITAL", eventData.HospitalTask);
        }
        
        private void OnCraftingTaskUpdatedEvent(CraftingTaskUpdatedEvent eventData)
        {
            OnTaskTypeUpdated("CRAFTING", eventData.CraftingTask);
        }
        private void OnTimeSkipTaskEvent(TimeSkipTaskEvent eventData)
        {
            // An explicit unique id wins; without one, the type's closest-to-expire task is the
            // one skipped. Nothing happens if no task is found.
            ITask task = eventData.UniqueTaskId != null ? GetActiveTaskById(eventData.UniqueTaskId) : GetClosestTaskToExpireByType(eventData.TaskType);
            if (task == null)
                return;

            if (eventData.SkipWithHardCurrency)
            {
                // Tasks that do not implement IHardCurrencySkippableTask are left untouched on the
                // hard currency path.
                if (task is IHardCurrencySkippableTask skippableTask)
                    skippableTask.HardCurrencySkip();
            }
            else
            {
                task.UseConsumable(eventData.NeededConsumables, eventData.BuyAndUse);
            }
        }
        
        private void OnAddOrUpdateTasksEvent(AddOrUpdateTasksEvent eventData)
        {
            IList<ITask> tasks = eventData.UpdateTaskList;
            for (int i = 0; i < tasks.Count; i++)
            {
                ITask updateTask = tasks[i];
                // Going through OnTaskUpdated applies the remembered help state to each task.
                OnTaskUpdated(updateTask);
            }
        }

        /// <summary>
        /// Example: active ids 1 and 2, received 2 and 3. Task 1 goes through RemoveTask and task 2
        /// through RemoveTaskSilently, then 2 and 3 are added through OnTaskUpdated. Duplicate ids
        /// in the received list collapse in the set.
        /// </summary>
        private void OnReplaceAllTasksOfTypeEvent(ReplaceAllTasksOfTypeEvent eventData)
        {
            IList<ITask> tasks = eventData.TaskList;
            string typeId = eventData.TypeOfTask;
            int receivedTasksCount = tasks.Count;
            
            HashSet<long> receivedTaskIdsSet = new HashSet<long>();
            for (int i = 0; i < receivedTasksCount; i++)
            {
                ITask task = tasks[i];
                receivedTaskIdsSet.Add(task.UniqueIdPerType);
            }

            IList<ITask> activeTaskList = GetTasksForType(typeId);
            int activeTasksCount = activeTaskList.Count;
            for (int i = 0; i < activeTasksCount; i++)
            {
                ITask activeTask = activeTaskList[i];
                bool receivedTaskArrayContainsActiveTask = receivedTaskIdsSet.Contains(activeTask.UniqueIdPerType);
                // Silent removal here also drops the task's help map entry, so UpdateHelpRequested
                // treats the re-added task as having no recorded alliance.
                if (receivedTaskArrayContainsActiveTask)
                    RemoveTaskSilently(activeTask.UniqueId);
                else
                    RemoveTask(activeTask.UniqueId);
            }

            for (int i = 0; i < receivedTasksCount; i++)
            {
                ITask task = tasks[i];
                OnTaskUpdated(task);
            }
        }
        
        private void OnPauseTaskWidgetUpdates(PauseTaskWidgetUpdateEvent eventData)
        {
            PauseTaskWidgetUpdates(eventData.Pause);
        }

        public string GetQueueIsFullForTaskDesc(string taskType)
        {
            // Lowercases the type id, for example BUILDING to building, passes it to the
            // TaskQueueIsFullName affix's Format and localizes the result.
            return _localizationSystem.Text(_affixesHolder.Affixes.TaskQueueIsFullName.Format(taskType.ToLower()));
        }
    }
}
