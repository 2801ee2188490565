/*
 * Chooses the floating icon for a building slot. A building task that can still ask for alliance
 * help and is not free to skip gives a help-request icon. If there is none, a subclass that names
 * a secondary task type gets a help icon for that type's soonest-expiring task, or its own icon
 * when a queue is free. Building, cancel and active-task events re-run the choice through
 * UpdateData. While a help-eligible task is held, a per-tick callback is registered with the task
 * system so the icon is re-checked once the task becomes free to skip.
 */
using PELSALIA.Millennium;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.City.FloatingIcons
{
    public class BuildingFloatingEffectHandler : FloatingEffectHandler
    {
        /// <summary>
        /// Read from the parent BuildingSlotView before the first UpdateData, because task matching
        /// depends on it.
        /// </summary>
        private int BuildingSlotId { get; set; }
        /// <summary>
        /// Non-null while UpdateActiveBuildingTask is registered with the task system;
        /// GetBuildingTaskAction and RemoveListeners keep the two in step.
        /// </summary>
        private IBuildingTask _currentActiveTask;

        #region Events handling

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners()
                    .Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent)
                    .Add<ConstructionCancelSuccessEvent>(OnConstructionCancelEvent)
                    .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent)
                ;
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
            // When no task system is found, the callback is not removed and _currentActiveTask is
            // left as it is.
            if (Systems.Get<MillenniumTaskSystem>() != null)
            {
                Systems.Get<MillenniumTaskSystem>().RemoveTaskWidgetUpdate(UpdateActiveBuildingTask);
                _currentActiveTask = null;
            }
        }


        protected void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent buildingsUpdatedEvent) => UpdateData();

        protected void OnConstructionCancelEvent(ConstructionCancelSuccessEvent obj) => UpdateData();

        protected void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData) => UpdateData();

        #endregion

        protected override void OnInitialized()
        {
            BuildingSlotView buildingView = GetComponentInParent<BuildingSlotView>();
            // Set before base.OnInitialized, which runs UpdateData and so task matching.
            BuildingSlotId = buildingView.CurrentSlotWod.Id;

            base.OnInitialized();
        }

        /// <summary>
        /// A task that implements neither the skip interface nor the help interface counts as not
        /// free to skip and not help-eligible, so it gives None. Any outcome other than HelpRequest
        /// unregisters the tick callback.
        /// </summary>
        private FloatingActionType GetBuildingTaskAction()
        {
            var taskSystem = Systems.Get<MillenniumTaskSystem>();
            var buildingTask = GetMostRelevantBuildingTask();
            var isFreeToSkipTask = (buildingTask as IFreeSkippableTask);
            var isFreeToSkip = isFreeToSkipTask != null && isFreeToSkipTask.IsFreeToSkip;
            var buildingAllianceHelpEligibleTask = (buildingTask as IAllianceHelpEligibleTask);
            var canRequestHelp = buildingAllianceHelpEligibleTask?.CanRequestHelp == true;
            var hasRequestedHelp = buildingAllianceHelpEligibleTask?.HasRequestedHelp == true;
            if (buildingTask != null && !isFreeToSkip && canRequestHelp && !hasRequestedHelp)
            {
                // UpdateActiveBuildingTask is registered while a task is held and removed only
                // when none is: the task system applies queued adds before queued removes, so a
                // remove and an add in the same tick would leave it unregistered.
                if (_currentActiveTask == null)
                {
                    taskSystem.AddTaskWidgetUpdate(UpdateActiveBuildingTask);
                }
                _currentActiveTask = buildingTask;
                return FloatingActionType.HelpRequest;
            }

            if (_currentActiveTask != null)
            {
                taskSystem.RemoveTaskWidgetUpdate(UpdateActiveBuildingTask);
                _currentActiveTask = null;
            }
            return FloatingActionType.None;
        }

        /// <summary>
        /// Prefers the first BUILDING task for this slot. If there is none, it falls back to the
        /// BUILDING task closest to expiring for any slot, so a building with no task of its own
        /// can show help for another slot's task. The as cast yields null for a result that is not
        /// an IBuildingTask.
        /// </summary>
        private IBuildingTask GetMostRelevantBuildingTask()
        {
            var taskSystem = Systems.Get<ITaskSystem>();
            var tasks = taskSystem.GetTasksForType("BUILDING");
            for (var i = 0; i < tasks.Count; i++)
            {
                if (tasks[i] is IBuildingTask buildingTask && buildingTask.WodSlotId == BuildingSlotId)
                {
                    return buildingTask;
                }
            }

            return taskSystem.GetClosestTaskToExpireByType("BUILDING") as IBuildingTask;
        }

        private void UpdateActiveBuildingTask()
        {
            // If Current active task is already completed, discard it and refresh the prefab
            if (_currentActiveTask == null)
            {
                Systems.Get<MillenniumTaskSystem>().RemoveTaskWidgetUpdate(UpdateActiveBuildingTask);
            }
            else if (_currentActiveTask is IFreeSkippableTask skippableTask && skippableTask.IsFreeToSkip)
            {
                // Once the held task turns free to skip, UpdateData re-runs the choice, which no
                // longer offers HelpRequest for that task.
                UpdateData();
            }
        }

        /// <summary>
        /// forceRemovePrevious is set whenever the secondary check runs. Example: the current icon
        /// is HelpRequest, the building task is no longer eligible and a crafting queue is free, so
        /// the subclass icon replaces it even if its priority is lower.
        /// </summary>
        protected override FloatingActionType GetActiveAction(out bool forceRemovePrevious)
        {
            var actionType = GetBuildingTaskAction();
            forceRemovePrevious = false;
            
            if (actionType == FloatingActionType.None && !string.IsNullOrEmpty(SecondaryTaskToCheck))
            {
                forceRemovePrevious = true;
                if(DoesSecondaryClosestTaskToExpireNeedHelp())
                {
                    actionType = FloatingActionType.HelpRequest;
                }
                else if (IsSecondaryTaskQueueAvailable())
                {
                    actionType = SecondaryTaskFloatingActionType;
                }
            }

            return actionType;
        }

        /// <summary>
        /// Empty by default, which turns off the secondary check in GetActiveAction.
        /// </summary>
        protected virtual string SecondaryTaskToCheck => string.Empty;

        protected virtual FloatingActionType SecondaryTaskFloatingActionType => FloatingActionType.None;

        private bool DoesSecondaryClosestTaskToExpireNeedHelp()
        {
            var PlayerTasksData = Systems.Get<MillenniumTaskSystem>();
            var anyTestTaskToExpire = PlayerTasksData.GetClosestTaskToExpireByType(SecondaryTaskToCheck);
            // The property pattern fails for a null task or one that is not help-eligible.
            return (anyTestTaskToExpire as IAllianceHelpEligibleTask) is { CanRequestHelp: true, HasRequestedHelp: false };
        }

        protected virtual bool IsSecondaryTaskQueueAvailable()
        {
            var taskSystem = Systems.Get<ITaskSystem>();
            return taskSystem.CountAvailableQueuesForType(SecondaryTaskToCheck) > 0;
        }
    }
}
