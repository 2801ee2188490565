/*
 * Fills a fixed row of HUD slots with shortcuts for task queues that are currently empty: timed
 * premium queues that have an active boost and a free slot, locked premium queues, and then idle
 * queues with no running task. AddListeners first stamps each serialized definition with its array
 * position, then registers for task-list, building and hospitalized-unit events, and each of these
 * rebuilds the whole tray. RefreshWidget builds both lists from the task, stats, buff and
 * consumable systems. It hides the tray's parent when nothing should show, and otherwise sets each
 * slot's style, icon, click action and lock overlay. Clicks send GoTo or quest-guidance events,
 * and the game systems are looked up on first use and then kept in fields.
 */
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millennium.Buffs;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Tasks;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium.Hud
{
    [RequireComponent(typeof(ElroRia.Moonshots.Shared.EventHandler))]
    public class EmptyQueueTrayWidget : Widget<WidgetParameters>, IValidateAssetCallbackReceiver
    {
        /// <summary>
        /// nameof keeps this constant equal to the serialized field's name if the field is renamed,
        /// so code outside the class can refer to that field by a string.
        /// </summary>
        public const string TASK_LIST_FIELD_NAME = nameof(_sortingQueueDefinitions);

        /// <summary>
        /// Position among the matching building quests passed to FindQuestMatchingInOrder: the idle
        /// building slot guides to the first match and a premium building slot to the second.
        /// </summary>
        private const int FIRST_RECOMMENDED_QUEST_INDEX = 0;
        private const int SECOND_RECOMMENDED_QUEST_INDEX = 1;

        #region Buildings required for tasks

        /// <summary>
        /// Pairs a task type with a building characteristic that must already be constructed before
        /// the idle queue of that type is offered. CouldTaskBeStarted uses only the first entry for
        /// a type, and types with no entry are not restricted.
        /// </summary>
        [Header("Buildings required for tasks")]
        [SerializeField]
        private BuildingRequiredForTaskType[] _buildingRequiredForTaskTypes = default;

        #endregion

        #region Action Requirements

        /// <summary>
        /// Base slot that the building-quest action sends the player to when no building quest
        /// matches.
        /// </summary>
        [Header("Action Requirements")]
        [SerializeField, NotNull]
        private WodIdAsset _miningRigSlotWodId = default;

        /// <summary>
        /// Compared against a quest's GuidanceWodId in FindBuildingQuestMatcher; it only matches
        /// when the quest's category also equals _questCategoryBuilding.
        /// </summary>
        [SerializeField, NotNull]
        private WodIdAsset _questGuideByQuestCategoryWodId = default;

        /// <summary>
        /// Either of these two guidance ids makes a quest match FindBuildingQuestMatcher, whatever
        /// the quest's category.
        /// </summary>
        [SerializeField, NotNull]
        private WodIdAsset _questGuideBaseQuestBuildingWodId = default;

        [SerializeField, NotNull]
        private WodIdAsset _questGuideBaseQuestIncreaseProductionWodId = default;

        [SerializeField, NotNull]
        private WodIdAsset _questCategoryBuilding = default;

        /// <summary>
        /// Characteristic ids sent with GoToBuildingScreen by the hospital, research and unit click
        /// actions.
        /// </summary>
        [SerializeField, NotNull]
        private WodIdAsset _hospitalBuildingCharacteristicWodId = default;

        [SerializeField, NotNull]
        private WodIdAsset _laboratoryBuildingCharacteristicWodId = default;

        [SerializeField, NotNull]
        private WodIdAsset _trainingGroundsBuildingCharacteristicWodId = default;

        #endregion

        #region Button styles

        [Header("Button styles")]
        [SerializeField]
        private ButtonStyleConfig _defaultButtonStyleConfig = default;

        /// <summary>
        /// Used for every definition that is not an idle queue, so both timed and locked premium
        /// slots get this style.
        /// </summary>
        [SerializeField, NotNull]
        private ButtonStyleConfig _premiumButtonStyleConfig = default;

        #endregion

        #region Queues

        /// <summary>
        /// The length of this array is the number of slots the tray can show. It is read in
        /// parallel by index with _emptyLockedQueues and _emptyQueueBackgrounds, and IsAssetValid
        /// requires all three lengths to be equal.
        /// </summary>
        [Header("Queues")]
        [SerializeField]
        private ExpandingButtonSlotContentBehaviour[] _emptyQueues = default;

        [SerializeField]
        private SlotContentBehaviour[] _emptyLockedQueues = default;

        [SerializeField]
        private ImageSlotContentBehaviour[] _emptyQueueBackgrounds = default;

        /// <summary>
        /// The inspector order becomes each definition's SortingIndex. It is also the order in
        /// which idle queues are offered, and FindDefinitionFor returns the first entry that
        /// matches.
        /// </summary>
        [SerializeField]
        private ScriptableEmptyQueueDefinition[] _sortingQueueDefinitions = default;

        #endregion

        #region Cached Systems

        /// <summary>
        /// These fields stay empty until the matching property below is first read. After that the
        /// stored reference is returned without another Systems.Get lookup.
        /// </summary>
        private MillenniumTaskSystem _taskSystem;
        private MillenniumBuildingSystem _buildingSystem;
        private MillenniumStatsSystem _statsSystem;
        private ConsumablesSystem _consumablesSystem;
        private MillenniumBuffsSystem _buffsSystem;
        private IAffixesHolder _affixesHolder;
        private UnitsSystem _unitsSystem;
        private IGameStateTrackingSystem _gameStateTrackingSystem;
        private ElroRia.Millenium.Quest.QuestsSystem _questsSystem;

        private MillenniumTaskSystem TaskSystem => _taskSystem != null ? _taskSystem : (_taskSystem = Systems.Get<MillenniumTaskSystem>());

        private MillenniumBuildingSystem BuildingSystem => _buildingSystem != null ? _buildingSystem : (_buildingSystem = Systems.Get<MillenniumBuildingSystem>());

        private MillenniumStatsSystem StatsSystem => _statsSystem != null ? _statsSystem : (_statsSystem = Systems.Get<MillenniumStatsSystem>());

        private ConsumablesSystem ConsumablesSystem => _consumablesSystem != null ? _consumablesSystem : (_consumablesSystem = Systems.Get<ConsumablesSystem>());

        private MillenniumBuffsSystem BuffsSystem => _buffsSystem != null ? _buffsSystem : (_buffsSystem = Systems.Get<MillenniumBuffsSystem>());

        private IAffixesHolder AffixesHolder => _affixesHolder ?? (_affixesHolder = Systems.Get<IAffixesHolder>());

        private UnitsSystem UnitsSystem => _unitsSystem != null ? _unitsSystem : (_unitsSystem = Systems.Get<UnitsSystem>());

        private IGameStateTrackingSystem GameStateTrackingSystem => _gameStateTrackingSystem ?? (_gameStateTrackingSystem = Systems.Get<IGameStateTrackingSystem>());

        private ElroRia.Millenium.Quest.QuestsSystem QuestsSystem => _questsSystem != null ? _questsSystem : (_questsSystem = Systems.Get<ElroRia.Millenium.Quest.QuestsSystem>());

        #endregion

        #region Listeners

        protected override void AddListeners()
        {
            // Indices are assigned before the listeners that trigger refreshes are registered, so
            // every definition has its SortingIndex by the first rebuild.
            SortAndCacheQueueDefinitions();
            base.AddListeners();
            this.Listeners().Add<RefreshHudTaskListEvent>(OnRefreshHudTaskListEvent)
                .Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent)
                .Add<UnitsHospitalizedUpdatedEvent>(OnUnitsHospitalizedUpdatedEvent);
        }

        private void SortAndCacheQueueDefinitions()
        {
            // Writes the position onto each definition object; for example, the third entry gets
            // SortingIndex 2. Reordering the array in the inspector therefore reorders the
            // definitions.
            for (int i = 0; i < _sortingQueueDefinitions.Length; i++)
            {
                ScriptableEmptyQueueDefinition definition = _sortingQueueDefinitions[i];
                definition.SortingIndex = i;
            }
        }

        protected override IPromise InitializeData()
        {
            // The widget keeps no data of its own to load, so it resolves at once, and all content
            // is built on refresh events.
            return Promise.Resolved();
        }

        private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
        {
            // Each of the three events leads to the same full rebuild; none of them reads its
            // event data.
            RefreshWidget();
        }

        private void OnUnitsHospitalizedUpdatedEvent(UnitsHospitalizedUpdatedEvent eventData)
        {
            RefreshWidget();
        }

        private void OnRefreshHudTaskListEvent(RefreshHudTaskListEvent eventData)
        {
            RefreshWidget();
        }

        #endregion

        #region Widget presentation

        /// <summary>
        /// A stateless comparer, so one static instance is shared by every widget and every sort.
        /// </summary>
        private static readonly EmptyQueuePresentationComparer PRESENTATION_COMPARER = new EmptyQueuePresentationComparer();

        private class EmptyQueuePresentationComparer : IComparer<EmptyQueuePresentation>
        {
            public int Compare(EmptyQueuePresentation x, EmptyQueuePresentation y)
            {
                // Timed entries are ordered purely by their definitions' own CompareTo; the timer
                // values play no part.
                return x.Definition.CompareTo(y.Definition);
            }
        }

        /// <summary>
        /// Per-slot view data: the definition, the affix source used for the icon, and, for timed
        /// premium queues only, the boost's remaining and total seconds.
        /// </summary>
        private struct EmptyQueuePresentation
        {
            private readonly IEmptyQueueDefinition _definition;
            private readonly long _secondsUntilFinish;
            private readonly long _totalDurationSeconds;
            private readonly IAffixesHolder _affixesHolder;

            public EmptyQueuePresentation(IEmptyQueueDefinition definition, IAffixesHolder affixesHolder, long secondsUntilFinish, long totalDurationSeconds)
            {
                _definition = definition;
                _affixesHolder = affixesHolder;
                _secondsUntilFinish = secondsUntilFinish;
                _totalDurationSeconds = totalDurationSeconds;
            }

            /// <summary>
            /// For idle and locked queues, which have no timer; both zeros make
            /// CompletionPercentage return 0.
            /// </summary>
            public EmptyQueuePresentation(IEmptyQueueDefinition definition, IAffixesHolder affixesHolder)
                : this(definition, affixesHolder, 0L, 0L)
            {
            }

            /// <summary>
            /// Returns the share of the duration still remaining, e.g. 30 seconds left of 120 gives
            /// 0.25. A total of zero returns 0 instead of dividing by zero.
            /// </summary>
            public float CompletionPercentage => _totalDurationSeconds > 0L ? ((float)_secondsUntilFinish) / _totalDurationSeconds : 0f;

            /// <summary>
            /// Formats the affix icon pattern with the task type's string form, so the icon follows
            /// the task type rather than the kind of queue.
            /// </summary>
            public string IconName => _affixesHolder.Affixes.TaskIconName.Format(TaskType.EnumToStringType(_definition.TaskType));

            /// <summary>
            /// True for every kind other than IdleQueue, including locked premium queues.
            /// </summary>
            public bool IsPremium => !(_definition.DefinitionType == EmptyQueueDefinitionType.IdleQueue);

            public bool IsLocked => _definition.DefinitionType == EmptyQueueDefinitionType.PremiumQueueLocked;

            public IEmptyQueueDefinition Definition => _definition;

        }

        private void RefreshWidget()
        {
            // The active task list is fetched once and shared by both fill passes, so they count
            // tasks from the same snapshot.
            IList<ITask> allActiveTasks = TaskSystem.GetAllActiveTasks();

            var timedQueues = new List<EmptyQueuePresentation>();
            FillTimedQueues(timedQueues, allActiveTasks);
            // Only the timed list is sorted. The idle list already follows the order of
            // _sortingQueueDefinitions, as FillIdleQueuesSorted walks that array.
            timedQueues.Sort(PRESENTATION_COMPARER);
            var idleQueues = new List<EmptyQueuePresentation>();
            FillIdleQueuesSorted(idleQueues, allActiveTasks);

            // ShouldHideTray also shows or hides the parent object itself, so this early return
            // leaves the slots as that call left them.
            if (ShouldHideTray(timedQueues, idleQueues))
            {
                return;
            }

            // If any timed entry exists, one slot is held back from idle queues. For example, with
            // 4 slots, 2 timed and 5 idle, idle gets min(3,5)=3 and timed gets min(4-3,2)=1. With
            // 4 slots, 0 timed and 2 idle, idle gets 2 and timed 0.
            int availableSlotsForIdleQueues = Math.Min(_emptyQueues.Length - (timedQueues.Count > 0 ? 1 : 0), idleQueues.Count);
            int availableSlotsForTimedQueues = Math.Min(_emptyQueues.Length - availableSlotsForIdleQueues, timedQueues.Count);

            var sortedPresentationList = new List<EmptyQueuePresentation>(availableSlotsForIdleQueues + availableSlotsForTimedQueues);

            // Timed entries take the leftmost slots and idle entries follow. The lists were
            // already cut to the counts worked out above, so the total never exceeds the number of
            // slots.
            for (int i = 0; i < availableSlotsForTimedQueues; ++i)
            {
                sortedPresentationList.Add(timedQueues[i]);
            }

            for (int i = 0; i < availableSlotsForIdleQueues; ++i)
            {
                sortedPresentationList.Add(idleQueues[i]);
            }

            for (int i = 0; i < sortedPresentationList.Count; ++i)
            {
                EmptyQueuePresentation emptyQueuePresentation = sortedPresentationList[i];
                RefreshEmptyQueueForIndex(i, emptyQueuePresentation);
            }

            // Slots past the filled count are hidden, so content left from an earlier, longer
            // refresh does not stay on screen.
            for (int i = sortedPresentationList.Count; i < _emptyQueues.Length; i++)
            {
                HideEmptyQueueForIndex(i);
            }
        }

        /// <summary>
        /// Returns true when the caller should stop. It hides the tray when the widget may not be
        /// visible or both lists are empty, and otherwise makes sure the parent object is active.
        /// </summary>
        private bool ShouldHideTray(List<EmptyQueuePresentation> timedQueues, List<EmptyQueuePresentation> idleQueues)
        {
            // We assume the parent of the Widget is going to be deactivated/activated to hide/show it
            var parentObject = transform.parent.gameObject;

            if (!ShouldWidgetBeVisible() || (timedQueues.Count == 0 && idleQueues.Count == 0))
            {
                // Slots are cleared and the parent turned off only on the change from active, so
                // repeated refreshes while hidden do nothing.
                if (parentObject.activeSelf)
                {
                    for (int i = 0; i < _emptyQueues.Length; i++)
                    {
                        HideEmptyQueueForIndex(i);
                    }

                    parentObject.SetActive(false);
                }

                return true;
            }

            if (!parentObject.activeSelf)
            {
                parentObject.SetActive(true);
            }

            return false;
        }

        private void HideEmptyQueueForIndex(int index)
        {
            // The index must be valid for all three slot arrays, which IsAssetValid requires to
            // have the same length.
            Widget emptyQueueWidget = _emptyQueues[index].As<ExpandingButton>();
            emptyQueueWidget.Visible = false;

            ImageWidget queueBackgroundWidget = _emptyQueueBackgrounds[index].As<ImageWidget>();
            queueBackgroundWidget.Visible = false;

            Widget lockedWidget = _emptyLockedQueues[index].As<Widget>();
            lockedWidget.Visible = false;
        }

        private void RefreshEmptyQueueForIndex(int index, EmptyQueuePresentation emptyQueuePresentation)
        {
            // Locked premium queues also take the premium style, because IsPremium is true for
            // them; only the lock overlay below sets them apart.
            ButtonStyleConfig buttonStyleConfig = emptyQueuePresentation.IsPremium ? _premiumButtonStyleConfig : _defaultButtonStyleConfig;
            bool isLocked = emptyQueuePresentation.IsLocked;

            ExpandingButtonSlotContentBehaviour emptyQueueWidget = _emptyQueues[index];
            // The style is written into the slot parameters before ApplyParameters, so the button
            // picks up the premium or default look in the same call.
            emptyQueueWidget.SlotParameters.Style = buttonStyleConfig;
            ExpandingButton aButton = emptyQueueWidget.As<ExpandingButton>();
            aButton.ApplyParameters(emptyQueueWidget.SlotParameters);
            aButton.SetIcon(emptyQueuePresentation.IconName);
            // A new action is set on every refresh, so a slot that now holds a different queue
            // sends the player to that queue's destination.
            aButton.SetAction(GetActionForQueue(emptyQueuePresentation));
            aButton.Visible = true;

            ImageSlotContentBehaviour queueBackgroundWidget = _emptyQueueBackgrounds[index];
            ImageWidget aImage = queueBackgroundWidget.As<ImageWidget>();
            aImage.Visible = true;

            SlotContentBehaviour lockedWidget = _emptyLockedQueues[index];
            Widget aLocked = lockedWidget.As<Widget>();
            // The lock overlay is set on every refresh, not only switched on, so a slot reused for
            // an unlocked queue drops the overlay.
            aLocked.Visible = isLocked;
        }
        #endregion

        #region Actions
        private Action GetActionForQueue(EmptyQueuePresentation emptyQueuePresentation)
        {
            // A locked queue sends the player to the boost-consumable screen for the stat tied to
            // its task type. Every other queue gets a navigation action from GetActionForIdleTask.
            if (emptyQueuePresentation.IsLocked)
            {
                string taskTypeString = TaskType.EnumToStringType(emptyQueuePresentation.Definition.TaskType);
                int consumableTypeWodId = TaskSystem.SecondQueueTaskOrder.GetStatWodIdByTaskType(taskTypeString);
                return GetActionForGoToConsumableScreen(consumableTypeWodId);
            }

            return GetActionForIdleTask(emptyQueuePresentation);
        }

        private static Action GetActionForGoToConsumableScreen(int consumableTypeWodId)
        {
            // The id is captured in a closure, so the GoTo event is built and sent only when the
            // button is clicked, not when the action is assigned.
            return () => EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToConsumableUseBoostScreen, (int)ScreenType.Hud).SetParameters(consumableTypeWodId));
        }

        // This will return an Idle task as per requirements
        private Action GetActionForIdleTask(EmptyQueuePresentation emptyQueuePresentation)
        {
            // Locked queues were already handled by the caller, so a premium definition reaching
            // this point is not locked. Such a building queue guides to the second matching
            // building quest, while an idle building queue guides to the first.
            if (emptyQueuePresentation.IsPremium && emptyQueuePresentation.Definition.TaskType == TaskTypeEnum.Building)
            {
                return ActionForBuildingSecondRecommendedQuest;
            }
            switch (emptyQueuePresentation.Definition.TaskType)
            {
                case TaskTypeEnum.Building:
                    return ActionForBuildingRecommendedQuest;
                case TaskTypeEnum.Hospital:
                    return ActionForGoToHospital;
                case TaskTypeEnum.Research:
                    return ActionForGoToLaboratory;
                case TaskTypeEnum.Unit:
                    return ActionForGoToTrainingGrounds;
                default:
                    // Task types with no destination still get an action that does nothing, so the
                    // button is never given a null action.
                    return () => { };
            }
        }

        private void ActionForGoToTrainingGrounds()
        {
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToBuildingScreen, _trainingGroundsBuildingCharacteristicWodId.Id));
        }

        private void ActionForGoToLaboratory()
        {
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToBuildingScreen, _laboratoryBuildingCharacteristicWodId.Id));
        }

        private void ActionForGoToHospital()
        {
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToBuildingScreen, _hospitalBuildingCharacteristicWodId.Id));
        }

        private void ActionForBuildingSecondRecommendedQuest()
        {
            ActionForBuildingRecommendedQuestInOrder(SECOND_RECOMMENDED_QUEST_INDEX);
        }

        private void ActionForBuildingRecommendedQuest()
        {
            ActionForBuildingRecommendedQuestInOrder(FIRST_RECOMMENDED_QUEST_INDEX);
        }

        private void ActionForBuildingRecommendedQuestInOrder(int index)
        {
            // A result of -1 is treated as no match. A match starts step-by-step guidance for that
            // quest; otherwise the player is sent to the configured mining rig slot.
            int questMatchingWodId = QuestsSystem.BaseQuestHandler.FindQuestMatchingInOrder(index, FindBuildingQuestMatcher);
            if (questMatchingWodId != -1)
            {
                EventsManager.SendEvent(new GuideQuestEvent().Set(questMatchingWodId, GuideQuestEvent.GuidanceType.StepByStep));
            }
            else
            {
                EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToSpecificBaseSlot, _miningRigSlotWodId.Id));
            }
        }

        private bool FindBuildingQuestMatcher(int questLevelWodId)
        {
            // The quest matches when it is guided by category and its category is building, or
            // when it uses either of the two base-quest guidance ids, whatever its category.
            ElroRia.Millenium.Quest.MetaData.BaseQuestCharacteristicsWod baseQuestCharacteristicWod = QuestsSystem.BaseQuestHandler.GetBaseQuestCharacteristicWod_System(questLevelWodId);
            return (baseQuestCharacteristicWod.GuidanceWodId == _questGuideByQuestCategoryWodId.Id
                && baseQuestCharacteristicWod.CategoryWodId == _questCategoryBuilding.Id)
                || baseQuestCharacteristicWod.GuidanceWodId == _questGuideBaseQuestBuildingWodId.Id
                || baseQuestCharacteristicWod.GuidanceWodId == _questGuideBaseQuestIncreaseProductionWodId.Id;
        }
        #endregion

        #region Idle tasks

        /// <summary>
        /// Offers an idle definition only if no task of its type is active and the task could be
        /// started now. The output follows the order of _sortingQueueDefinitions.
        /// </summary>
        private void FillIdleQueuesSorted(ICollection<EmptyQueuePresentation> idleQueues, IList<ITask> allActiveTasks)
        {
            IAffixesHolder affixesHolder = AffixesHolder;
            for (int i = 0; i < _sortingQueueDefinitions.Length; i++)
            {
                ScriptableEmptyQueueDefinition scriptableIdleQueue = _sortingQueueDefinitions[i];
                if (scriptableIdleQueue.DefinitionType == EmptyQueueDefinitionType.IdleQueue)
                {
                    string taskTypeString = TaskType.EnumToStringType(scriptableIdleQueue.TaskType);
                    if (CountTasksOfType(taskTypeString, allActiveTasks) == 0 && CouldTaskBeStarted(scriptableIdleQueue))
                    {
                        idleQueues.Add(new EmptyQueuePresentation(scriptableIdleQueue, affixesHolder));
                    }
                }
            }
        }

        private bool CouldTaskBeStarted(IEmptyQueueDefinition emptyQueueDefinition)
        {
            // A hospital queue is pointless with nobody to heal, so a hospitalized total of zero
            // rules it out before any building check.
            if (emptyQueueDefinition.TaskType == TaskTypeEnum.Hospital
                && this.UnitsSystem.GetHospitalizedTotalCount() == 0L)
            {
                return false;
            }

            for (int i = 0; i < _buildingRequiredForTaskTypes.Length; i++)
            {
                BuildingRequiredForTaskType buildingRequired = _buildingRequiredForTaskTypes[i];
                // The first entry for this task type decides the result; later entries for the
                // same type are never reached.
                if (buildingRequired.TypeEnum == emptyQueueDefinition.TaskType)
                {
                    WodIdAsset wodIdAsset = buildingRequired.BuildingCharacteristicWodId;
                    return BuildingSystem.HasAnyConstructedBuildingOfCharacteristic(wodIdAsset.Id);
                }
            }

            // Task types with no building requirement listed are always treated as startable.
            return true;
        }
        #endregion

        #region Timed Tasks

        private void FillTimedQueues(ICollection<EmptyQueuePresentation> timedQueues, IList<ITask> allActiveTasks)
        {
            // Walks the configured second-queue task order and adds a timed entry for each
            // unlocked queue with a running boost. It adds a locked entry for each queue that is
            // still locked, unless that is suppressed.
            ScriptableSecondQueueTaskOrder secondQueueTaskOrder = TaskSystem.SecondQueueTaskOrder;
            int playerLevel = BuildingSystem.GetMiningRigLevel();
            // Locked entries are suppressed while the mining rig level is below the configured
            // threshold; for example, level 3 with a threshold of 5 hides them.
            bool hideLockedQueuesWhilePlayerLowLevel = playerLevel < secondQueueTaskOrder.HideLockedPremiumQueuesWhilePlayerBelowLevel;

            IAffixesHolder affixesHolder = AffixesHolder;
            for (int orderIndex = 0; orderIndex < secondQueueTaskOrder.SecondQueueTasks.Length; orderIndex++)
            {
                SecondQueueTask secondQueueTask = secondQueueTaskOrder.SecondQueueTasks[orderIndex];
                MillenniumTaskSystem taskSystem = TaskSystem;
                string taskTypeId = secondQueueTask.TaskType;
                int max = taskSystem.CountTasksForType(taskTypeId);
                // Task types for which CountTasksForType is zero or less add no entry of either
                // kind.
                if (max <= 0)
                {
                    continue;
                }

                ITaskType taskTypeById = taskSystem.GetTaskTypeById(taskTypeId);
                // True when CountTasksForType is greater than the type's MaxTasksOfType; such task
                // types get no locked entry.
                bool maxQueuesAssignedForSecondQueueTask = max > taskTypeById.MaxTasksOfType;


                string secondQueueTypeId = secondQueueTask.TaskType;
                // 1. Check if the premium boost is unlocked.
                IValueStat secondQueueUnlockStatistic = StatsSystem.GetStatById(secondQueueTaskOrder.GetStatWodIdByTaskType(secondQueueTypeId));
                // A missing stat is treated the same as a value of 0, and both count as locked.
                bool premiumBoostIsUnlocked = secondQueueUnlockStatistic != null && secondQueueUnlockStatistic.Value > 0;
                if (premiumBoostIsUnlocked)
                {
                    // 2. Find an active time boost (premium) for that queue (task type)
                    IActiveBuff activeSecondQueueBuff = FindActiveBuffForSecondQueueType(secondQueueTask);
                    // Counts running tasks of this type. The timer is shown only while that count
                    // is below MaxTasksOfType, so a queue with a free slot appears as empty.
                    int lookupTaskType = CountTasksOfType(secondQueueTypeId, allActiveTasks);
                    ITaskType taskType = TaskSystem.GetTaskTypeById(secondQueueTask.TaskType);
                    var scriptableTimedQueue = FindDefinitionFor(secondQueueTypeId, EmptyQueueDefinitionType.PremiumQueueTimed);

                    // 3. If one is found and not expired, show the timer
                    if (activeSecondQueueBuff != null
                        && scriptableTimedQueue != null
                        && !activeSecondQueueBuff.IsExpired
                        && taskType != null
                        && taskType.MaxTasksOfType > lookupTaskType)
                    {
                        TimedBuffWod timedBuffWod = ConsumablesSystem.GetHandler<ConsumableTimeBuffHandler>().GetTimedBuffById(activeSecondQueueBuff.WodId);
                        // Seconds remaining come from the active buff, and the total comes from
                        // the timed buff's secondary-effect duration.
                        timedQueues.Add(new EmptyQueuePresentation(scriptableTimedQueue, affixesHolder, activeSecondQueueBuff.SecondsRemaining, timedBuffWod.SecondaryEffect.DurationSeconds));
                    }
                }
                else if (!maxQueuesAssignedForSecondQueueTask && !hideLockedQueuesWhilePlayerLowLevel)
                {
                    // 4. The premium boost is locked, find the "locked" version for the secondQueueTaskType and show it as such
                    IEmptyQueueDefinition scriptableQueue = FindDefinitionFor(secondQueueTypeId, EmptyQueueDefinitionType.PremiumQueueLocked);
                    if (scriptableQueue != null)
                    {
                        timedQueues.Add(new EmptyQueuePresentation(scriptableQueue, affixesHolder));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first definition with the given kind and task type, or null if there is
        /// none. Callers check for null before building an entry.
        /// </summary>
        private IEmptyQueueDefinition FindDefinitionFor(string taskType, EmptyQueueDefinitionType definitionType)
        {
            for (int i = 0; i < _sortingQueueDefinitions.Length; i++)
            {
                ScriptableEmptyQueueDefinition availableDefinition = _sortingQueueDefinitions[i];
                if (availableDefinition.DefinitionType == definitionType)
                {
                    // The string is converted inside the loop for each entry of the requested
                    // kind, but the result is the same every time.
                    TaskTypeEnum taskTypeEnum = TaskType.StringTypeToEnum(taskType);
                    if (availableDefinition.TaskType == taskTypeEnum)
                    {
                        return availableDefinition;
                    }
                }
            }

            return null;
        }

        private IActiveBuff FindActiveBuffForSecondQueueType(SecondQueueTask secondQueueTask)
        {
            ConsumablesSystem consumablesSystem = ConsumablesSystem;
            MillenniumBuffsSystem buffsSystem = BuffsSystem;
            // Goes through every timed-buff consumable, looks up the active buff for its target,
            // and keeps the first one whose timed buff's primary effect targets this queue's stat.
            Dictionary<int, ConsumableWod> timedBuffCandidates = consumablesSystem.GetConsumablesOfType(ConsumableType.TimedBuff);
            IActiveBuff activeBuff = null;
            foreach (ConsumableWod timedBuff in timedBuffCandidates.Values)
            {
                activeBuff = buffsSystem.GetActiveBuffById(timedBuff.TargetContentWodId);
                if (activeBuff == null)
                {
                    continue;
                }

                TimedBuffWod timedBuffWod = consumablesSystem.GetHandler<ConsumableTimeBuffHandler>().GetTimedBuffById(activeBuff.WodId);
                if (secondQueueTask.StatWodId == timedBuffWod.PrimaryEffect.TargetStatWodId)
                {
                    break;
                }

                // Resetting here stops an active but non-matching buff from being returned when
                // the loop ends without a match.
                activeBuff = null;
            }

            return activeBuff;
        }
        #endregion

        private static int CountTasksOfType(string taskType, IList<ITask> activeTasks)
        {
            int count = 0;
            for (int i = 0; i < activeTasks.Count; i++)
            {
                ITask task = activeTasks[i];
                // Null entries in the task list are skipped instead of throwing, and only exact
                // string matches on the task type are counted.
                if (task != null && taskType.Equals(task.Type))
                {
                    count++;
                }
            }

            return count;
        }

        private bool ShouldWidgetBeVisible()
        {
            ScriptableSecondQueueTaskOrder secondQueueTaskOrder = TaskSystem.SecondQueueTaskOrder;
            int playerLevel = BuildingSystem.GetMiningRigLevel();

            bool isNotHUD = GameStateTrackingSystem.GetCurrentGameState() != GameState.HUD;
            // The tray shows only in the HUD game state and only once the mining rig level reaches
            // the configured threshold; for example, level 3 with a threshold of 4 hides it.
            if (playerLevel < secondQueueTaskOrder.HideEmptyQueueTrayWhilePlayerBelowLevel || isNotHUD)
            {
                return false;
            }

            return true;
        }

        public bool IsAssetValid()
        {
            // Valid only with at least one slot and with the locked-overlay and background arrays
            // the same length as the slot array, because every slot index reads all three.
            int tasksShowing = _emptyQueues.Length;
            return tasksShowing > 0
                && _emptyLockedQueues.Length == tasksShowing
                && _emptyQueueBackgrounds.Length == tasksShowing;
        }
    }
}
