/*
 * Game event carrying a complete list of tasks of one type, together with that type's string name.
 * Each typed Set overload copies its list through AddTaskList and fixes the matching type
 * constant. The general overload stores the given list as is and converts the enum with
 * EnumToStringType, which yields null for enum values that have no case there.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Data;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Research.Data;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Tasks
{
    public class ReplaceAllTasksOfTypeEvent : GameEvent
    {
        public IList<ITask> TaskList { get; private set; }
        public string TypeOfTask { get; private set; }

        public ReplaceAllTasksOfTypeEvent Set(IList<UnitTask> unitTasks)
        {
            AddTaskList(unitTasks);
            TypeOfTask = ElroRia.Millenium.Tasks.Data.TaskType.UNIT;
            return this;
        }

        public ReplaceAllTasksOfTypeEvent Set(IList<TrapTask> trapTasks)
        {
            AddTaskList(trapTasks);
            TypeOfTask = ElroRia.Millenium.Tasks.Data.TaskType.TRAP;
            return this;
        }

        public ReplaceAllTasksOfTypeEvent Set(IList<BuildingTask> buildingTasks)
        {
            AddTaskList(buildingTasks);
            TypeOfTask = ElroRia.Millenium.Tasks.Data.TaskType.BUILDING;
            return this;
        }

        public ReplaceAllTasksOfTypeEvent Set(IList<ResearchTask> researchTasks)
        {
            AddTaskList(researchTasks);
            TypeOfTask = ElroRia.Millenium.Tasks.Data.TaskType.RESEARCH;
            return this;
        }
        
        public ReplaceAllTasksOfTypeEvent Set(IList<CraftingTask> craftingTasks)
        {
            AddTaskList(craftingTasks);
            TypeOfTask = ElroRia.Millenium.Tasks.Data.TaskType.CRAFTING;
            return this;
        }

        /// <summary>
        /// Unlike the typed overloads, this one keeps the caller's list reference without copying,
        /// so later changes by the caller show through TaskList.
        /// </summary>
        public ReplaceAllTasksOfTypeEvent Set(
            IList<ITask> tasks,
            TaskTypeEnum taskTypeEnum)
        {
            TaskList = tasks;
            TypeOfTask = ElroRia.Millenium.Tasks.Data.TaskType.EnumToStringType(taskTypeEnum);

            return this;
        }

        /// <summary>
        /// A new list is required because an IList of a concrete task type cannot be assigned to an
        /// IList of ITask. The copy keeps element order and is sized to the input count.
        /// </summary>
        private void AddTaskList<T>(IList<T> taskList) where T : ITask
        {
            var taskCount = taskList.Count;
            var outTasks = new List<ITask>(taskCount);
            for (var i = 0; i < taskCount; i++)
            {
                var updateTask = taskList[i];
                outTasks.Add(updateTask);
            }
            TaskList = outTasks;
        }
    }
}
