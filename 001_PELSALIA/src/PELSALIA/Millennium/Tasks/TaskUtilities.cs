using System.Collections.Generic;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    public static class TaskUtilities
    {
        /// <summary>
        /// Adds or updates tasks and sends the events
        ///
        /// If the task list is complete then the non-received tasks
        /// are considererd to be completed and the 
        /// SendTerminatedNotification(TaskCompleted) is called for each complete task.
        /// All non completed tasks are removed.
        /// 
        /// If the task list is not complete them the task is either added or updated and
        /// the SendTerminatedNotification is NOT called.
        /// </summary>
        /// <typeparam name="T">The Task type</typeparam>
        /// <param name="receivedTasks">The received task from server</param>
        /// <param name="isListComplete">Specifies if the list of the received tasks are the complete list of tasks of that type</param>
        /// <param name="taskSystem">TheActive Task system that keeps hold of the tasks by teh given type</param>
        /// <param name="taskType">The Task Type to update</param>
        /// <param name="localNotificationType">The local notification for the given task type</param>
        /// <param name="taskTerminationNotificationBuilder">This is the notification that is sent when a task completes or is cancelled</param>
        public static void AddOrUpdateTasks<T>(IList<T> receivedTasks, bool isListComplete, ITaskSystem taskSystem, string taskType, LocalNotificationType localNotificationType, ITaskTerminationNotificationBuilder taskTerminationNotificationBuilder, System.Func<ITask, int> completedNotificationIdProvider) where T : ITask
        {
            // Completed tasks must be computed before the replace event, because GetCompletedTasks
            // compares the task system's current tasks against the received list, and the replace
            // would make them match.
            if (isListComplete)
            {
                var activeTasks = TaskTypeToITask(receivedTasks);
                // Holds tasks missing from the full list plus those the task system already
                // flagged as completed, minus any that came back in this list.
                var completedTasks = GetCompletedTasks(activeTasks, taskSystem, taskType);
                SendTerminatedNotificationForTasks(completedTasks, TaskTerminationReason.TaskCompleted, taskTerminationNotificationBuilder);
                
                EventsManager.SendEvent(new ReplaceAllTasksOfTypeEvent().Set(activeTasks, TaskType.StringTypeToEnum(taskType)));
            }
            else
            {
                // A partial list says nothing about missing tasks, so no termination notification
                // is sent here.
                EventsManager.SendEvent(new AddOrUpdateTasksEvent().Set(receivedTasks));
            }

            // Runs after the events so the earliest-expiring task reflects this update; with no
            // task left of this type the pending reminder is cancelled.
            ScheduleOrCancelNotification(taskSystem: taskSystem, taskType: taskType, completedNotificationIdProvider: completedNotificationIdProvider, localNotificationType: localNotificationType);
        }

        /// <summary>
        /// Removes the given task id and schedules a local notification accordingly or cancels a local notification
        /// if none exist for that type
        /// </summary>
        public static void RemoveTasks(IList<long> taskIdToRemoveList, TaskTerminationReason taskTerminationReason, ITaskSystem taskSystem, string taskType, LocalNotificationType localNotificationType, ITaskTerminationNotificationBuilder taskTerminationNotificationBuilder, System.Func<ITask, int> completedNotificationIdProvider)
        {
            // Only tasks still known to the task system get a termination notification; unknown
            // ids are still passed to RemoveTask.
            var removedTasks = new List<ITask>();

            for (int i = 0; i < taskIdToRemoveList.Count; i++)
            {
                long taskIdToRemove = taskIdToRemoveList[i];
                // Server ids are only unique within a type, so the lookup key combines type and
                // id.
                var taskUniqueIdToRemove = TaskType.CreateUniqueIdFrom(taskType, taskIdToRemove);
                var removedTask = taskSystem.GetActiveTaskById(taskUniqueIdToRemove);
                if (removedTask != null)
                {
                    removedTasks.Add(removedTask);
                }

                // Removal happens even when the lookup returned null.
                taskSystem.RemoveTask(taskUniqueIdToRemove);
            }

            // Skips the notification loop when none of the ids matched an active task.
            if (removedTasks.Count > 0)
            {
                SendTerminatedNotificationForTasks(removedTasks, taskTerminationReason, taskTerminationNotificationBuilder);
            }

            ScheduleOrCancelNotification(taskSystem: taskSystem, taskType: taskType, completedNotificationIdProvider: completedNotificationIdProvider, localNotificationType: localNotificationType);
        }

        /// <summary>
        /// A null list becomes an empty list, so a complete but null update counts every active
        /// task as completed.
        /// </summary>
        private static IList<ITask> TaskTypeToITask<T>(IList<T> receivedTasks) where T : ITask
        {
            if (receivedTasks == null)
            {
                return new List<ITask>(0);
            }

            var count = receivedTasks.Count;
            var convertedTasks = new List<ITask>(count);
            for (int i = 0; i < count; i++)
            {
                T receivedTask = receivedTasks[i];
                convertedTasks.Add(receivedTask);
            }

            return convertedTasks;
        }

        private static void SendTerminatedNotificationForTasks(IList<ITask> removedTasks, TaskTerminationReason taskTerminationReason, ITaskTerminationNotificationBuilder taskTerminationNotificationBuilder)
        {
            for (int i = 0; i < removedTasks.Count; i++)
            {
                var removedTask = removedTasks[i];
                var notificationEvent = taskTerminationNotificationBuilder.Build(removedTask, taskTerminationReason);
                EventsManager.SendEvent(notificationEvent);
            }
        }
        
        /// <summary>
        /// Only one local reminder per notification type is kept, timed to the task that expires
        /// first.
        /// </summary>
        private static void ScheduleOrCancelNotification(ITaskSystem taskSystem, string taskType, System.Func<ITask, int> completedNotificationIdProvider, LocalNotificationType localNotificationType)
        {
            var taskToExpireFirst = taskSystem.GetClosestTaskToExpireByType(taskType);
            if (taskToExpireFirst != null)
            {
                var notificationId = completedNotificationIdProvider.Invoke(taskToExpireFirst);
                // Unit and trap texts take the count before the name, as their in-game notices pass them.
                var combatAssetTask = taskToExpireFirst as CombatAssetTrainingTask;
                // The id comes from the caller, so each task type can choose how ids map to
                // scheduled reminders.
                EventsManager.SendEvent(new ScheduleLocalNotificationEvent().Set(notificationId, localNotificationType, taskToExpireFirst.SecondsLeft, combatAssetTask != null ? new object[] { combatAssetTask.ActiveAmount, taskToExpireFirst.Name } : new object[] { taskToExpireFirst.Name }));
            }
            else
            {
                EventsManager.SendEvent(new CancelLocalNotificationEvent(localNotificationType));
            }
        }

        /// <summary>
        /// Mark as completed the tasks to be removed, since the received tasks are the complete
        /// list of active and nor active tasks of that type, the removed ones are deemed as completed
        /// </summary>
        private static IList<ITask> GetCompletedTasks<T>(IList<T> receivedTasks, ITaskSystem taskSystem, string taskType) where T : ITask
        {
            var activeTasksOfThatTaskType = taskSystem.GetTasksForType(taskType);
            // Starts from tasks the system held back as completed; popping them means each is
            // reported only once.
            var completedTasks = taskSystem.PopCompletedTasksOfType(taskType);
            
            for (int j = 0; j < activeTasksOfThatTaskType.Count; j++)
            {
                var activeTask = activeTasksOfThatTaskType[j];
                var isTaskFound = false;
                // Stops at the first match; received tasks not active locally are ignored here.
                for (var i = 0; i < receivedTasks.Count && !isTaskFound; i++)
                {
                    // received tasks can hold tasks that was not subscribed to be observed
                    var receivedTask = receivedTasks[i];
                    // we are looking if the active task was sent on received task list, 
                    // if it is not there it is anymore since the received is the complete list
                    if (receivedTask.UniqueIdPerType == activeTask.UniqueIdPerType)
                    {
                        isTaskFound = true;
                    }
                }

                // The received list is complete, so an active task absent from it has finished on
                // the server.
                if (!isTaskFound)
                {
                    completedTasks.Add(activeTask);
                }
            }

            //Check if some received task was marked to be deleted, remove it from the completed list
            CleanUpInvalidCompletedTasks(receivedTasks, completedTasks);
            return completedTasks;
        }

        /// <summary>
        /// This is done because the task system will keep tasks as not completed tasks to worry about it later
        /// This is particularly usefull for the micro saving task that might be updated before the client has
        /// the chance to remove anything
        /// </summary>
        private static void CleanUpInvalidCompletedTasks<T>(IList<T> receivedTasks, IList<ITask> completedTasks) where T : ITask
        {
            for (var i = 0; i < receivedTasks.Count; i++)
            {
                var receivedTask = receivedTasks[i];
                // Walks backwards so RemoveAt does not shift the entries still to check; removes
                // at most one match per received task.
                for (var j = completedTasks.Count - 1; j >= 0; j--)
                {
                    var completedTask = completedTasks[j];
                    if (completedTask.UniqueIdPerType == receivedTask.UniqueIdPerType)
                    {
                        completedTasks.RemoveAt(j);
                        break;
                    }
                }
            }
        }
    }
}
