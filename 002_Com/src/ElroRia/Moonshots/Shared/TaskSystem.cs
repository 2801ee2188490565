/*
 * Tracks running tasks in a list kept sorted by seconds left at insertion, and task types that
 * subclasses supply once at awake. An update handler runs UpdateTaskSystem, which runs registered
 * widget callbacks, moves finished tasks to a completed list, notifies subclasses via
 * OnTaskCompleted and drops the tasks without an event. Callers later drain completed tasks per
 * type with PopCompletedTasksOfType. AddActiveTask, RemoveTask and popping send an
 * ActiveTaskUpdatedEvent with the type; the task is null when one went away.
 */
namespace ElroRia.Moonshots.Shared {
    using System;
    using System.Collections.Generic;


    public abstract class TaskSystem : MoonshotsMonoBehaviour, ITaskSystem, ISystem {
        private const float SECONDS_TO_UPDATE = 0.5f;
        
        private UpdateHandler _updateHandler;

        private ITaskType[] _taskTypesSortedByOrder;

        /// <summary>
        /// Widget callbacks run each tick; additions and removals are staged in the next two lists
        /// and applied at the start of the next tick, so callbacks may register or unregister while
        /// this list is iterated.
        /// </summary>
        private readonly List<Action> _activeTaskWidgetUpdates = new List<Action>();
        private readonly List<Action> _updateToAdd = new List<Action>();
        private readonly List<Action> _updateToRemove = new List<Action>();

        private readonly List<ITask> _finishedTasks = new List<ITask>();
        /// <summary>
        /// Finished tasks waiting for PopCompletedTasksOfType; ResetTasks also empties it.
        /// </summary>
        private readonly List<ITask> _completedTasks = new List<ITask>();

        /// <summary>
        /// Ordered by SecondsLeft ascending as of each insertion; GetClosestTaskToExpireByType
        /// relies on this.
        /// </summary>
        protected readonly List<ITask> ActiveTasks = new List<ITask>();

        protected readonly Dictionary<string, ITaskType> TaskTypes = new Dictionary<string, ITaskType>();
        
        public virtual void AwakeSystem() {
            _updateHandler = this.CreateUpdateHandler(UpdateTaskSystem, SECONDS_TO_UPDATE);

            IList<ITaskType> readTaskTypes = ReadTaskTypes();
            for(int i = 0; i < readTaskTypes.Count; i++) {
                ITaskType taskType = readTaskTypes[i];
                // Dictionary.Add throws ArgumentException if two task types share a
                // TypeIdentifier.
                TaskTypes.Add(taskType.TypeIdentifier, taskType);
            }
        }

        public virtual void PostAwakeSystem() {
            _updateHandler.StartUpdate(0f);
        }

        protected abstract IList<ITaskType> ReadTaskTypes();

        public ITask GetActiveTaskById(string uniqueTaskId) {
            for(int i = 0; i < ActiveTasks.Count; i++) {
                ITask task = ActiveTasks[i];
                if(task.UniqueId.Equals(uniqueTaskId)) {
                    return task;
                }
            }
            return null;
        }

        public ITaskType GetTaskTypeById(string taskTypeId) {
            ITaskType taskType;
            TaskTypes.TryGetValue(taskTypeId, out taskType);
            return taskType;
        }

        /// <summary>
        /// Adds the task to be tracked by the system.
        /// </summary>
        /// <param name="task">The task.</param>
        public void AddActiveTask(ITask task) {
            CodeContract.RequireNotNull(task);

            // Removing any entry with the same UniqueId first lets a changed task be re-added and
            // re-positioned without a duplicate.
            RemoveActiveTaskInternally(task.UniqueId);
            InsertInOrder(ActiveTasks, task);

            EventsManager.SendEvent(new ActiveTaskUpdatedEvent().Set(task, task.Type));
        }

        /// <summary>
        /// Inserts before the first task with strictly more seconds left, so ties keep insertion
        /// order. Example: with [10, 30], a new 20 goes to index 1, giving [10, 20, 30]; a new 30
        /// is appended after the existing 30.
        /// </summary>
        private static void InsertInOrder(IList<ITask> activeTasks, ITask task) {
            for(int i = 0; i < activeTasks.Count; i++) {
                ITask activeTask = activeTasks[i];
                if(activeTask.SecondsLeft > task.SecondsLeft) {
                    activeTasks.Insert(i, task);
                    return;
                }
            }
            activeTasks.Add(task);
        }

        protected abstract void OnTaskCompleted(ITask task);

        protected virtual void OnTaskUpdated(ITask task) {
            AddActiveTask(task);
        }

        protected virtual void OnTaskTypeUpdated(string taskTypeId, ITask task) {
            // A non-null task replaces the tracked one. Null means no task of that type remains,
            // and the event goes out only if something was actually removed.
            if(task != null) {
                AddActiveTask(task);
            } else if(RemoveAllTasksForType(taskTypeId) > 0) {
                EventsManager.SendEvent(new ActiveTaskUpdatedEvent().Set(null, taskTypeId));
            }
        }

        private int RemoveAllTasksForType(string taskTypeId) {
            int tasksRemoved = 0;
            // Walks backwards so RemoveAt does not shift elements still to be visited.
            for(int i = ActiveTasks.Count - 1; i >= 0; i--) {
                ITask task = ActiveTasks[i];
                if(taskTypeId.Equals(task.Type)) {
                    ActiveTasks.RemoveAt(i);
                    tasksRemoved++;
                }
            }
            return tasksRemoved;
        }

        /// <summary>
        /// Determines whether the task slot for the given type is full or not.
        /// This would mean that the max. number of parallel task are running.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the task slot is full; otherwise, <c>false</c>.
        /// </returns>
        public bool IsTaskSlotFull(string taskTypeId) {
            ITaskType taskType = GetTaskTypeById(taskTypeId);
            // An unknown type counts as full.
            return taskType == null || CountTasksForType(taskTypeId) >= taskType.MaxTasksOfType;
        }

        /// <summary>
        /// Stops the given task.
        /// </summary>
        public void RemoveTask(string uniqueTaskIdentifier) {
            // Looked up before removal so the event can still report the task's type; no event is
            // sent when the id was not tracked.
            ITask taskToRemove = GetActiveTaskById(uniqueTaskIdentifier);
            RemoveTaskSilently(uniqueTaskIdentifier);

            if(taskToRemove != null) {
                EventsManager.SendEvent(new ActiveTaskUpdatedEvent().Set(null, taskToRemove.Type));
            }
        }

        /// <summary>
        /// Stops tracking the task without sending an event.
        /// </summary>
        protected virtual void RemoveTaskSilently(string uniqueTaskIdentifier) {
            // UpdateTaskSystem also drops finished tasks through this method, so overrides run for
            // those too.
            RemoveActiveTaskInternally(uniqueTaskIdentifier);
        }

        private void RemoveActiveTaskInternally(string uniqueTaskIdentifier) {
            int index = GetIndexForTask(uniqueTaskIdentifier);
            if(index >= 0) {
                ActiveTasks.RemoveAt(index);
            }
        }

        private int GetIndexForTask(string uniqueTaskIdentifier) {
            for(int i = 0; i < ActiveTasks.Count; i++) {
                ITask task = ActiveTasks[i];
                if(uniqueTaskIdentifier.Equals(task.UniqueId)) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets the currently active tasks of the given type.
        /// </summary>
        public IList<ITask> GetTasksForType(string taskTypeId) {
            List<ITask> tasks = new List<ITask>();
            // Iterates backwards, so the result is in reverse ActiveTasks order: most seconds left
            // first.
            for(int i = ActiveTasks.Count - 1; i >= 0; i--) {
                ITask activeTask = ActiveTasks[i];
                if(taskTypeId.Equals(activeTask.Type)) {
                    tasks.Add(activeTask);
                }
            }
            return tasks;
        }

        /// <summary>
        /// Gets the closest task to expire.
        /// </summary>
        public ITask GetClosestTaskToExpireByType(string taskTypeId) {
            // Because ActiveTasks is sorted at insertion, the first match has the fewest seconds
            // left.
            for(int i = 0; i < ActiveTasks.Count; i++) {
                ITask task = ActiveTasks[i];
                if(taskTypeId.Equals(task.Type)) {
                    return task;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts the tasks of a given type.
        /// </summary>
        /// <param name="taskTypeId">The task type identifier.</param>
        public int CountTasksForType(string taskTypeId) {
            int count = 0;
            for(int i = ActiveTasks.Count - 1; i >= 0; i--) {
                ITask activeTask = ActiveTasks[i];
                if(taskTypeId.Equals(activeTask.Type)) {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Counts the parallel tasks a player might still start, in basic MS that would be 1.
        /// </summary>
        /// <param name="taskTypeId">The task type identifier.</param>
        public int CountAvailableQueuesForType(string taskTypeId) {
            ITaskType taskType = GetTaskTypeById(taskTypeId);
            if(taskType != null) {
                int numberOfTasksRunning = CountTasksForType(taskTypeId);
                // Clamped at zero: a max of 2 with 3 running gives 0, not -1. An unknown type also
                // gives 0.
                return Math.Max(0, taskType.MaxTasksOfType - numberOfTasksRunning);
            }

            return 0;
        }

        public IList<ITask> PopCompletedTasksOfType(string taskTypeId) {
            CodeContract.RequireNotNull(taskTypeId);

            List<ITask> tasksJustCompleted = new List<ITask>();
            // Walking backwards keeps indices valid while removing, and Reverse below restores
            // completion order. Example: completed [A, B] are collected as [B, A] and returned as
            // [A, B].
            for(int i = _completedTasks.Count - 1; i >= 0; i--) {
                ITask completedTask = _completedTasks[i];
                if(taskTypeId.Equals(completedTask.Type)) {
                    tasksJustCompleted.Add(completedTask);
                    _completedTasks.RemoveAt(i);
                }
            }
            // No event when nothing of this type had completed.
            if(tasksJustCompleted.Count > 0) {
                tasksJustCompleted.Reverse();
                EventsManager.SendEvent(new ActiveTaskUpdatedEvent().Set(null, taskTypeId));
            }

            return tasksJustCompleted;
        }

        protected virtual void UpdateTaskSystem() {
            // Applying staged widget changes first keeps the callback list unchanged during the
            // loop below.
            UpdateActiveTaskUpdatesList();
            
            for(int i = 0; i < _activeTaskWidgetUpdates.Count; i++) {
                _activeTaskWidgetUpdates[i]();
            }

            // Finished tasks are collected first because removing them inside this loop would
            // shift indices.
            for(int i = 0; i < ActiveTasks.Count; i++) {
                if(ActiveTasks[i].IsFinished) {
                    _finishedTasks.Add(ActiveTasks[i]);
                }
            }

            for(int i = 0; i < _finishedTasks.Count; i++) {
                var task = _finishedTasks[i];
                // Recorded as completed before OnTaskCompleted runs, then dropped from ActiveTasks
                // without an ActiveTaskUpdatedEvent; PopCompletedTasksOfType later hands it out.
                _completedTasks.Add(task);
                OnTaskCompleted(task);
                RemoveTaskSilently(task.UniqueId);
            }

            _finishedTasks.Clear();
        }

        private void UpdateActiveTaskUpdatesList() {
            // Additions are applied before removals, so an action added and removed in the same
            // tick ends up absent; each queued removal drops one occurrence.
            for(int i = 0; i < _updateToAdd.Count; i++) {
                _activeTaskWidgetUpdates.Add(_updateToAdd[i]);
            }

            _updateToAdd.Clear();

            for(int i = 0; i < _updateToRemove.Count; i++) {
                _activeTaskWidgetUpdates.Remove(_updateToRemove[i]);
            }

            _updateToRemove.Clear();
        }

        /// <summary>
        /// Takes effect at the next UpdateTaskSystem call, not immediately.
        /// </summary>
        public void AddTaskWidgetUpdate(Action update) {
            _updateToAdd.Add(update);
        }

        public void RemoveTaskWidgetUpdate(Action update) {
            _updateToRemove.Add(update);
        }

        protected void PauseTaskWidgetUpdates(bool pause) {
            // Stops the whole update handler, so detection of finished tasks pauses too, not just
            // widget callbacks.
            if(pause) {
                _updateHandler.StopUpdate();
            } else {
                _updateHandler.StartUpdate(0f);
            }
        }

        public IList<ITask> GetAllActiveTasks() {
            // Returns the internal list itself, so changes made by callers alter what the system
            // tracks.
            return ActiveTasks;
        }

        protected virtual void ResetTasks() {
            // ActiveTasks is left untouched; only the finished and completed lists are emptied.
            _finishedTasks.Clear();
            _completedTasks.Clear();
        }
    }
}
