/*
 * Task registry system keyed by unique task ID and task type ID. It adds and removes active tasks
 * and reports per type the task list, task count, free queues and the task closest to expiring. It
 * also returns completed tasks of a type through PopCompletedTasksOfType.
 */
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    public interface ITaskSystem : ISystem
    {
        ITask GetActiveTaskById(string uniqueTaskId);

        ITaskType GetTaskTypeById(string taskTypeId);

        bool IsTaskSlotFull(string taskTypeId);

        void AddActiveTask(ITask task);

        void RemoveTask(string uniqueTaskIdentifier);

        IList<ITask> GetTasksForType(string taskTypeId);

        ITask GetClosestTaskToExpireByType(string taskTypeId);

        int CountTasksForType(string taskTypeId);

        int CountAvailableQueuesForType(string taskTypeId);

        IList<ITask> PopCompletedTasksOfType(string taskTypeId);
    }
}
