/*
 * Behavior-tree action that scans the task system's BUILDING tasks for the first building task
 * whose building has the requested characteristic, and writes that building's id to
 * OutputBuildingLevelWodId. The list can be reordered before the scan, which decides which match
 * wins when several buildings of the characteristic are under way.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Task List")]
    [TaskDescription("Gets the building level WodId of any building that is currently under construction by building characteristic wod id.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}TaskList.png")]
    public class FindTaskWithBuildingCharacteristicTask : BehaviorDesigner.Runtime.Tasks.Action
    {
        /// <summary>
        /// Chooses which matching task is reported: AnyOrder keeps the task system's order, while
        /// the other two sort a copy first.
        /// </summary>
        public enum SortingOrder
        {
            AnyOrder,
            LowerLevelFirst,
            LeastCompletedFirst,
        }
        public SharedInt InputBuildingCharacteristigWodId;
        public SortingOrder InputSortingOrder;

        [RequiredField]
        public SharedInt OutputBuildingLevelWodId;

        private ITaskSystem _taskSystem;
        private BuildingSystem _buildingSystem;

        public override void OnAwake()
        {
            _taskSystem = Systems.Get<ITaskSystem>();
            _buildingSystem = Systems.Get<BuildingSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            int inputBuildingCharacteristicWodId = InputBuildingCharacteristigWodId.Value;
            IList<ITask> tasks = _taskSystem.GetTasksForType("BUILDING");

            if (InputSortingOrder == SortingOrder.LowerLevelFirst)
            {
                // Sorting a copy leaves the list returned by the task system in its original
                // order. Equal levels have no tie-break, and List.Sort is not stable, so their
                // relative order is not fixed.
                List<ITask> orderedList = new List<ITask>(tasks);
                orderedList.Sort((ITask first, ITask second) =>
                {
                    int firstLevel = _buildingSystem.GetLevel(first.WodItemId);
                    int secondLevel = _buildingSystem.GetLevel(second.WodItemId);
                    
                    return firstLevel.CompareTo(secondLevel);
                });

                tasks = orderedList;
            }
            else if (InputSortingOrder == SortingOrder.LeastCompletedFirst)
            {
                List<ITask> orderedList = new List<ITask>(tasks);
                orderedList.Sort((ITask first, ITask second) =>
                {
                    // Time completed is the duration minus the time left. Example: a 100-second
                    // task with 80 left has 20 done and sorts before a 50-second task with 10
                    // left, which has 40 done.
                    long firstTimeCompleted = first.SecondsDuration - first.SecondsLeft;
                    long secondTimeCompleted = second.SecondsDuration - second.SecondsLeft;

                    int result = firstTimeCompleted.CompareTo(secondTimeCompleted);

                    if (result == 0)
                    {
                        // Equal progress falls back to the per-type unique id, so the result does
                        // not depend on the sort's instability.
                        result = first.UniqueIdPerType.CompareTo(second.UniqueIdPerType);
                    }
                    
                    return result;
                });

                tasks = orderedList;
            }

            for (int i = 0; i < tasks.Count; i++)
            {
                ITask iTask = tasks[i];
                // Entries that are not building tasks are skipped, even though they came from the
                // BUILDING list.
                if (iTask is IBuildingTask task)
                {
                    if (task.Building.CharacteristicId == inputBuildingCharacteristicWodId)
                    {
                        OutputBuildingLevelWodId.SetValue(task.Building.Id);
                        return TaskStatus.Success;
                    }
                }
            }

            // Reached on an empty list or when no building task matches; the output keeps its
            // previous value.
            return TaskStatus.Failure;
        }
    }
}
