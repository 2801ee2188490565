/*
 * Base list entry for a single task. It spawns a progress bar and an action button, caches both
 * once initialisation ends, and refreshes them from the task. The order is fixed: Awake fetches
 * the task system and builds the action table, InitializeData spawns, and OnInitialized caches the
 * spawned widgets before the first OnDataChanged. Refreshes come from two sources: an
 * ActiveTaskUpdatedEvent that matches this task, and the UpdateTaskWidget callback registered with
 * the task system. Each refresh picks an action type from the task's capability interfaces. A
 * button click then goes through the action table to the virtual handler for the current type.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.Tasks.Events;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Tasks.Widgets
{
    public abstract class TaskWidgetBase<T> : ListEntry<T>
        where T : TaskWidgetModel, new()
    {
        [SerializeField]
        [SlotConstrain(typeof(TaskProgressBar))]
        protected SlotContent ProgressBar;
        
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Action;
        
        [SerializeField]
        protected TaskActionButtonParameters TaskActionButtonParameters;

        /// <summary>
        /// Holds the last type applied to the button. Dispose resets it to Undefined so that a
        /// reused entry applies the button parameters again for its next task.
        /// </summary>
        protected TaskActionType CurrentActionType;
        protected TaskProgressBar TaskProgressBar;
        /// <summary>
        /// Stays null until CacheWidgets runs. Before then SetAction changes nothing, not even
        /// CurrentActionType.
        /// </summary>
        private DefaultButtonWidget _action;
        
        /// <summary>
        /// Undefined and MaxSpeed have no entry here, so clicking while the action type is one of
        /// those does nothing.
        /// </summary>
        private Dictionary<TaskActionType, Action> _actions;

        private MillenniumTaskSystem _millenniumTaskSystem;

        protected virtual bool ShowSecondaryProgressBar => false;
        
        protected override void Awake()
        {
            _millenniumTaskSystem = Systems.Get<MillenniumTaskSystem>();
            // The entries point at virtual methods, so a subclass's overrides are what run.
            _actions = new Dictionary<TaskActionType, Action>
            {
                { TaskActionType.Help, OnHelp },
                { TaskActionType.SpeedUp, OnSpeedUp },
                { TaskActionType.Free, OnFree },
                { TaskActionType.View, OnView }
            };
            
            // Both fields are set ahead of base.Awake. AddListeners, RemoveListeners and OnAction
            // all depend on them.
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
	        return SpawnWidgets();
        }

        public override void Dispose()
	    {
		    CurrentActionType = TaskActionType.Undefined;			
		    base.Dispose();
	    }
	    
	    private IPromise SpawnWidgets()
	    {
		    // With no active task, the progress bar is spawned with null parameters.
		    var progressBarParameters = Model.ActiveTask != null ? CreateTaskParameters() : null;
		    Action.Parameters.Action = OnAction;
		    // Promise.All starts both spawns together and finishes when both are done.
		    return Promise.All(SpawnContentInLayout(ProgressBar, progressBarParameters), SpawnContentInLayout(Action, Action.Parameters));
	    }

        private TaskProgressBarParameters CreateTaskParameters()
        {
            return new TaskProgressBarParameters
            {
                TaskModel = Model.ActiveTask,
                PrimaryDescription = Model.ActiveTask != null ? Model.ActiveTask.PrimaryLabelText : string.Empty,
                SecondaryDescription = Model.ActiveTask != null ? Model.ActiveTask.SecondaryLabelText : string.Empty,
                ShowSecondaryProgressBar = ShowSecondaryProgressBar,
            };
        }

        public override void OnInitialized()
        {
            // Caching has to wait until spawning is complete, and OnDataChanged uses the cached
            // TaskProgressBar, so this order is required.
            base.OnInitialized();
            CacheWidgets();
            OnDataChanged();
        }
        
        private void CacheWidgets()
        {
            TaskProgressBar = ProgressBar.As<TaskProgressBar>();
            _action = Action.As<DefaultButtonWidget>();
        }

        protected override void AddListeners()
        {
            EventsManager.AddListener<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
            _millenniumTaskSystem.AddTaskWidgetUpdate(UpdateTaskWidget);
            
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            EventsManager.RemoveListener<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
            // The implicit bool check skips unregistering when the system reference is missing or
            // no longer exists.
            if(_millenniumTaskSystem)
            {
                _millenniumTaskSystem.RemoveTaskWidgetUpdate(UpdateTaskWidget);
            }
            
            base.RemoveListeners();
        }

        protected override IPromise OnDataChanged()
        {
            // With no task, this method leaves the widget as it is. Hiding it is left to
            // UpdateTaskWidget.
            if (Model.ActiveTask != null)
            {
                var taskParameters = CreateTaskParameters();
                TaskProgressBar.UpdateData(taskParameters);
                UpdateTaskWidget();
            }

            return base.OnDataChanged();
        }

        protected virtual void UpdateTaskWidget()
        {
            var show = Model.ActiveTask != null;

            if (show)
            {
                SetAction(GetCurrentActionType());
                TaskProgressBar.UpdateProgressBar();
            }
            
            Visible = show;
        }

        /// <summary>
        /// Checks run in priority order: View, Free, Help, MaxSpeed, then SpeedUp. For example, a
        /// task that is free to skip and could also request help gets Free. A task that has already
        /// requested help and is at max speed gets MaxSpeed.
        /// </summary>
        protected virtual TaskActionType GetCurrentActionType()
        {
            var task = Model.ActiveTask;

            if (task is IViewableTask viewableTask && viewableTask.ShouldBeViewed)
            {
                return TaskActionType.View;                
            }
            
            if (task is IFreeSkippableTask freeSkippableTask && freeSkippableTask.IsFreeToSkip)
            {
                return TaskActionType.Free;
            }
            
            if (task is IAllianceHelpEligibleTask helpEligibleTask && helpEligibleTask.CanRequestHelp && !helpEligibleTask.HasRequestedHelp)
            {
                return TaskActionType.Help;
            }

            if (task is ISpeedLimitedTask speedLimitedTask && speedLimitedTask.IsMaxSpeed)
            {
                return TaskActionType.MaxSpeed;
            }
            
            return TaskActionType.SpeedUp;
        }

        protected virtual void OnFree()
        {
	        if (Model.ActiveTask != null)
	        {
		        // The time-skip request is sent before the click event, and both are sent only
		        // when there is a task.
		        EventsManager.SendEvent(new TimeSkipTaskEvent().Set(Model.ActiveTask));
		        EventsManager.SendEvent(new OnTaskListEntryWidgetClickedEvent().Set(OnTaskListEntryWidgetClickedEvent.TaskAssociatedAction.FreeSkip, Model.ActiveTask.WodItemId));
			}
        }

        protected virtual void OnSpeedUp()
        {
        }

        protected virtual void OnHelp()
        {
        }

        protected virtual void OnView()
        {
        }

        protected void SetAction(TaskActionType actionType)
        {
	        // Parameters are applied to a cached button only when the type changes.
	        if (_action != null && CurrentActionType != actionType)
	        {
		        CurrentActionType = actionType;

		        // The serialized TaskActionButtonParameters must supply an entry for each type
		        // that GetCurrentActionType can return.
		        SetButtonParameters(TaskActionButtonParameters[actionType]);
	        }
        }

        protected void SetButtonParameters(DefaultButtonParameters buttonParameters)
        {
	        if (_action != null)
	        {
		        _action.ApplyParameters(buttonParameters);
	        }
        }

        protected void OnAction()
        {
	        if (_actions.TryGetValue(CurrentActionType, out var action))
	        {
		        action.Invoke();
	        }
        }

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            var task = Model.ActiveTask;
            
            var eventTask = eventData.ActiveTask;
            if(task != null)
            {
                // An event without a task matches any task of the same Type string. An event with
                // a task matches only the same UniqueId.
                if ((eventTask == null && string.Equals(eventData.TaskType, Model.ActiveTask.Type))
                    || (eventTask != null && string.Equals(eventTask.UniqueId, task.UniqueId)))
                {
                    // The latest copy is read from the task system instead of the event. If the
                    // system no longer holds the task, the model gets a null task.
                    var updatedTask = _millenniumTaskSystem.GetActiveTaskById(task.UniqueId);
                    var model = new TaskWidgetModel(updatedTask);
                    UpdateData(model);
                }
            }
        }
    }
    
    /// <summary>
    /// Wraps a single task for the widget. The parameterless constructor exists for the new()
    /// constraint on TaskWidgetBase and leaves ActiveTask null.
    /// </summary>
    public class TaskWidgetModel : IWidgetModel
    {
        public TaskWidgetModel(ITask activeTask)
        {
            ActiveTask = activeTask;
        }

        public TaskWidgetModel()
        {
            ActiveTask = null;
        }
        
        public ITask ActiveTask { get; private set; }
    }
}
