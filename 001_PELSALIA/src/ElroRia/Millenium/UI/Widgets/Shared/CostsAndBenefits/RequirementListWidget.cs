/*
 * Lists the requirements and costs for starting a queued task, counts how many are unmet, and adds
 * a task row when the queue for the model's task type has no free slot. Each requirement and cost
 * is monitored through the requirements system. Change callbacks and game events only set a flag.
 * An update callback registered with UpdatesSystem then rebuilds the entry parameters, pushes them
 * to the spawned list, and adds or removes the task row. Monitors are replaced whenever the model
 * changes and are removed together with the listeners. Callers read AllConditionsMet and call
 * PerformTaskQueueAction to run their action or open a queue-full dialog.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Config;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    /// <summary>
    /// Slot content that also carries RequirementListParameters, marked Serializable so Unity can
    /// store those parameters with the slot.
    /// </summary>
    [Serializable]
    public class RequirementListSlotContent : SlotContent
    {
        public RequirementListParameters Parameters;
    }
    public sealed class RequirementListWidget : Widget<RequirementListParameters>
    {
        [SerializeField] [SlotConstrain(typeof(SectionTitle))]
            private SectionTitleSlotContent RequirementSectionHeader;
        [SerializeField] [SlotConstrain(typeof(EntryList))]
            private EntryListSlotContent RequirementList;
        [SerializeField] [SlotConstrain(typeof(TaskRequirementEntry))]
            private SlotContent TaskEntry;
        /// <summary>
        /// The screen is opened by asset name in ExecuteTaskQueueFullEvent when the closest task
        /// cannot be skipped for free; _insufficientActionSlotsDialog is opened by
        /// PerformTaskQueueAction.
        /// </summary>
        [SerializeField] private AssetReference _timeSkipScreen;
        [SerializeField] private AssetReference _insufficientActionSlotsDialog;
        
        /// <summary>
        /// The per-button-type table that every row's button setup is taken from.
        /// </summary>
        [SerializeField][NotNull] private RequirementButtonParameters _requirementButtonParameters;
        
        /// <summary>
        /// Recomputed by UpdateRequirementParameters; these counts back AreRequirementsMet and
        /// AreCostsMet.
        /// </summary>
        private int _requirementUnmetCount;
        private int _costUnmetCount;
        private MillenniumRequirementsSystem _requirementSystem;
        private MillenniumTaskSystem _taskSystem;
        /// <summary>
        /// Set by callbacks and events and consumed by UpdateWidgetDisplayIfQueued, so several
        /// changes before one update tick cause only one rebuild.
        /// </summary>
        private bool _widgetDisplayUpdateQueued;
        /// <summary>
        /// Stored once in InitializeData, so the same delegate instances go to both the monitor and
        /// the unmonitor calls.
        /// </summary>
        private Action<bool> _onRequirementMetChangeAction;
        private Action<bool> _onCostMetChangeChangeAction;
        /// <summary>
        /// The lists that are currently monitored, kept apart from Model so their monitors can
        /// still be removed after Model is replaced.
        /// </summary>
        private List<IActualRequirementWod> _requirements;
        private List<IQuantityItemWod> _costs;

        protected override IPromise InitializeData()
        {
            // Systems must be cached before UpdateRequirementParameters runs, because
            // SetFulfilmentMonitors returns early while _requirementSystem is null.
            _requirementSystem = Systems.Get<MillenniumRequirementsSystem>();
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
            _onRequirementMetChangeAction = OnRequirementMetChange;
            _onCostMetChangeChangeAction = OnCostMetChange;
            UpdateRequirementParameters();
            
            // Spawns the title, then the task row, then the list. The task row appears only when a
            // task exists and no queue slot is free, which is the same test ApplyTaskParameters
            // uses.
            return Promise.Sequence(
                () => Model.SpawnTitle ? SpawnContentInLayout(RequirementSectionHeader, RequirementSectionHeader.Parameters) : Promise.Resolved(),
                () => GetClosestTaskToExpire() != null && !IsTaskSlotFree ? SpawnContentInLayout(TaskEntry, GetTaskParameters()) : Promise.Resolved(),
                () => SpawnContentInLayout(RequirementList, RequirementList.Parameters)
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Checks the task row again once initialization is done, so the row is added, updated
            // or removed to match the current queue state.
            ApplyTaskParameters();
        }

        protected override IPromise OnDataChanged() 
        {
            // Routes a data change through ApplyParameters, so the monitors are replaced and the
            // display is rebuilt for the new model.
            ApplyParameters(Model);

            return base.OnDataChanged();
        }

        protected override void AddListeners()
        {
            UpdatesSystem.AddUpdate(UpdateWidgetDisplayIfQueued);
            // Monitors were already set during InitializeData; because SetFulfilmentMonitors
            // clears first, calling it again replaces them rather than doubling them.
            SetFulfilmentMonitors();
            AddDefaultListeners();

            base.AddListeners();
        }

        private void AddDefaultListeners()
        {
            this.Listeners()
                .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdated)
                .Add<StatsUpdatedEvent>(OnStatsUpdated);
            // RESEARCH and CRAFTING both listen to ResearchUpdatedEvent and BUILDING listens to
            // BuildingsUpdatedEvent. Any other type refreshes only on task and stats events.
            switch (Model.QueueTaskType)
            {
                case "RESEARCH":
                case "CRAFTING":
                    this.Listeners().Add<ResearchUpdatedEvent>(OnSystemUpdated);
                    break;
                case "BUILDING":
                    this.Listeners().Add<BuildingsUpdatedEvent>(OnSystemUpdated);
                    break;
            }

        }

        private void ClearCurrentFulfilmentMonitors()
        {
            // A null list fails the loop condition at once, so it is skipped.
            for (int i = 0; _requirements != null && i < _requirements.Count; i++)
                _requirementSystem.UnMonitorRequirement(_requirements[i],_onRequirementMetChangeAction);
           
            for (int i = 0; _costs != null && i < _costs.Count; i++)
                _requirementSystem.UnMonitorRequirement(_costs[i],_onCostMetChangeChangeAction);
            
            // Nulled so that a second clear finds nothing to unmonitor.
            _requirements = null;
            _costs = null;
        }

        private void SetFulfilmentMonitors()
        {
            // Nothing is monitored until InitializeData has cached the requirements system.
            if (Model == null || _requirementSystem == null)
                return;

            // Clears the previous set first, so repeated calls replace monitors instead of
            // stacking them.
            ClearCurrentFulfilmentMonitors();
            _requirements = Model.Requirements;
            _costs = Model.Costs;
            
            for (int i = 0; Model.Requirements != null && i < Model.Requirements.Count; i++) 
                _requirementSystem.MonitorRequirement(Model.Requirements[i], _onRequirementMetChangeAction);
            for (int i = 0; Model.Costs != null && i < Model.Costs.Count; i++) 
                _requirementSystem.MonitorRequirement(Model.Costs[i], _onCostMetChangeChangeAction);
        }
        
        protected override void RemoveListeners()
        {
            UpdatesSystem updatesSys = Systems.Get<UpdatesSystem>();
            // Removal of the update callback is skipped when no UpdatesSystem instance is
            // registered.
            if (updatesSys != null)
            {
                UpdatesSystem.RemoveUpdate(UpdateWidgetDisplayIfQueued);
            }

            ClearCurrentFulfilmentMonitors();
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        public override void ApplyParameters(RequirementListParameters parameters)
        {
            // Monitors for the old model are removed before Model changes. UpdateWidgetDisplay
            // then sets monitors for the new model through UpdateRequirementParameters.
            ClearCurrentFulfilmentMonitors();
            Model = parameters;

            UpdateWidgetDisplay();
            base.ApplyParameters(parameters);
        }
        /// <summary>
        /// Any change queues a rebuild for the next update tick and notifies the caller at once.
        /// </summary>
        private void OnRequirementMetChange(bool fulfill)
        {
            QueueWidgetDisplayUpdate();
            DispatchStatusUpdate();
        }
        private void OnCostMetChange(bool fulfill)
        {
            QueueWidgetDisplayUpdate();
            DispatchStatusUpdate();
        }
        private void OnActiveTaskUpdated(ActiveTaskUpdatedEvent eventData)
        {
            // Events for other queue types are ignored.
            if (eventData.TaskType == Model.QueueTaskType)
                OnSystemUpdated(eventData);
        }
        private void OnSystemUpdated(GameEvent eventData)
        {
            QueueWidgetDisplayUpdate();
            DispatchStatusUpdate();
        }
        /// <summary>
        /// Stats changes only refresh the display and do not call the status callback.
        /// </summary>
        private void OnStatsUpdated(GameEvent eventData)
        {
            QueueWidgetDisplayUpdate();
        }

        private void DispatchStatusUpdate()
        {
            // Expects Model.StatusUpdatedCallback to be assigned, because it is invoked without a
            // null check.
            Model.StatusUpdatedCallback();
        }

        private void QueueWidgetDisplayUpdate()
        {
            _widgetDisplayUpdateQueued = true;
        }

        private void UpdateWidgetDisplayIfQueued()
        {
            // The flag is cleared only after the rebuild.
            if (_widgetDisplayUpdateQueued)
            {
                UpdateWidgetDisplay();
                _widgetDisplayUpdateQueued = false;
            }
        }

        private void UpdateWidgetDisplay()
        {
            // Parameters are rebuilt first, so ApplyRequirementParameters pushes the fresh entries
            // to the list.
            UpdateRequirementParameters();
            ApplyRequirementParameters();
            ApplyTaskParameters();
        }

        private TaskRequirementEntryParameters GetTaskParameters()
        {
            ITask closestTask = GetClosestTaskToExpire();
            TaskRequirementEntryParameters taskRequirementEntryParameters =
                new TaskRequirementEntryParameters
                {
                    Description = _taskSystem.GetQueueIsFullForTaskDesc(Model.QueueTaskType),
                    IconId = closestTask != null ? closestTask.IconSprite : "Unknown",
                    ActiveTask = closestTask
                };

            return taskRequirementEntryParameters;
        }

        private void UpdateRequirementParameters()
        {
            SetFulfilmentMonitors();
            // Entries and counts are reset on each rebuild. For example, 3 requirements with 1
            // unfulfilled and 2 fulfilled costs give _requirementUnmetCount 1 and _costUnmetCount
            // 0. Requirements are added before costs, so they come first in the list.
            RequirementList.Parameters.EntriesParameters.Clear();
            _requirementUnmetCount = 0;
            _costUnmetCount = 0;
            for (int i = 0; Model.Requirements != null && i < Model.Requirements.Count; i++)
            {
                RequirementEntryParameters requirementEntryParameters =
                    RequirementEntryParameters.CreateRequirementParam(Model.Requirements[i],
                        _requirementButtonParameters);
                _requirementUnmetCount += requirementEntryParameters.IsFulfilled ? 0 : 1;
                RequirementList.Parameters.EntriesParameters.Add(requirementEntryParameters);
            }

            for (int i = 0; Model.Costs != null && i < Model.Costs.Count; i++)
            {
                IQuantityItemWod costWod = Model.Costs[i];
                RequirementEntryParameters costEntryParameters =
                        RequirementEntryParameters.CreateCostParam(costWod, _requirementButtonParameters);
                _costUnmetCount += costEntryParameters.IsFulfilled ? 0 : 1;
                RequirementList.Parameters.EntriesParameters.Add(costEntryParameters);
            }
        }

        private void ApplyTaskParameters()
        {
            TaskRequirementEntry taskEntry = TaskEntry.As<TaskRequirementEntry>();
            // With a task and no free slot, an existing row is updated or a new one is spawned.
            // Otherwise an existing row is disposed.
            if (GetClosestTaskToExpire() != null && !IsTaskSlotFree)
            {
                if (taskEntry != null)
                    taskEntry.ApplyParameters(GetTaskParameters());
                else
                    SpawnContentInLayout(TaskEntry, GetTaskParameters());
            }
            else
            {
                if (taskEntry != null)
                    TaskEntry.Dispose();
            }
        }

        private void ApplyRequirementParameters()
        {
            Widget requirementWidget = RequirementList.contentInstance;
            // Before the list is spawned, only the parameters change; spawning later uses them.
            if (requirementWidget)
                requirementWidget.UpdateData(RequirementList.Parameters);
        }

        /// <summary>
        /// Both read the counts from the last rebuild, so no requirements or no costs count as met.
        /// </summary>
        public bool AreCostsMet => _costUnmetCount <= 0;
        public bool AreRequirementsMet => _requirementUnmetCount <= 0;

        private ITask GetClosestTaskToExpire()
        {
            return _taskSystem.GetClosestTaskToExpireByType(Model.QueueTaskType);
        }

        /// <summary>
        /// A slot is free when at least one queue of the model's type is available.
        /// </summary>
        private bool IsTaskSlotFree => _taskSystem.CountAvailableQueuesForType(Model.QueueTaskType) > 0;

        /// <summary>
        /// Costs and requirements reflect the last rebuild, while the slot check asks the task
        /// system each time.
        /// </summary>
        public bool AllConditionsMet => AreCostsMet && AreRequirementsMet && IsTaskSlotFree;

        public void PerformTaskQueueAction(System.Action taskQueueFreeAction,
            System.Action acceptAction, System.Action rejectAction)
        {
            // With a free slot only taskQueueFreeAction runs. Otherwise acceptAction runs and a
            // dialog opens; its affirmative choice calls ExecuteTaskQueueFullEvent and its
            // negative choice calls rejectAction.
            if (IsTaskSlotFree)
            {
                taskQueueFreeAction();
            }
            else
            {
                acceptAction();
                EventsManager.SendEvent<OpenDialog>(
                    new OpenDialog().Set(_insufficientActionSlotsDialog.AssetName,
                        CreateTaskQueueFullDialogParams(ExecuteTaskQueueFullEvent, rejectAction)));
            }
        }

        private DialogWithDynamicLabelParameters CreateTaskQueueFullDialogParams(
            System.Action affirmative, System.Action negative)
        {
            LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
            Affixes affixes = Systems.Get<IAffixesHolder>().Affixes;
            // The title and description keys are formatted with the queue type. The description
            // also receives the closest task's name, or an empty string when there is no task.
            string title = localizationSystem.Text(affixes.TaskQueueIsFullDialogTitle.Format(Model.QueueTaskType));
            ITask closestTask = Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType(Model.QueueTaskType);
            string description = localizationSystem.Text(affixes.TaskQueueIsFullDialogDescription.Format(Model.QueueTaskType), closestTask != null ? closestTask.Name : string.Empty);
            return new DialogWithDynamicLabelParameters(title, description, affirmative, negative);
        }

        private void ExecuteTaskQueueFullEvent()
        {
            ITask activeTask = _taskSystem.GetClosestTaskToExpireByType(Model.QueueTaskType);
            IFreeSkippableTask freeSkippableTask = activeTask as IFreeSkippableTask;
            // A task that is free to skip is skipped directly by an event. Any other task opens
            // the time skip screen for it.
            if (freeSkippableTask != null && freeSkippableTask.IsFreeToSkip)
            {
                EventsManager.SendEvent<TimeSkipTaskEvent>(
                    new TimeSkipTaskEvent().Set(activeTask, null));
            }
            else
            {
                EventsManager.SendEvent<OpenScreen>(new OpenScreen().Set(
                    _timeSkipScreen.AssetName,
                    new ConsumableUseTimeSkipScreenParameters().Set(activeTask)));
            }
        }
    }
}
