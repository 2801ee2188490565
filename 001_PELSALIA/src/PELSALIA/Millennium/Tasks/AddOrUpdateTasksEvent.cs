/*
 * Game event carrying tasks to add or update. Set copies a list of any concrete ITask type into a
 * new List of ITask, keeping order, because an IList of a subtype cannot be assigned directly. It
 * returns the same instance.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Tasks
{
    public class AddOrUpdateTasksEvent : GameEvent
    {
        public IList<ITask> UpdateTaskList { get; private set; }

        public AddOrUpdateTasksEvent Set<T>(IList<T> tasksToUpdate) where T : ITask
        {
            var taskCount = tasksToUpdate.Count;
            var outTasks = new List<ITask>(taskCount);
            for (var i = 0; i < taskCount; i++)
            {
                var updateTask = tasksToUpdate[i];
                outTasks.Add(updateTask);
            }
            UpdateTaskList = outTasks;

            return this;
        }
    }
}
