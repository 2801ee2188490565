/*
 * Behavior tree condition that looks for an existing task of a configured type, optionally
 * narrowed to one target id. The enum input is turned into the string type the task system uses.
 * The tasks are then scanned, and the first match returns Success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Task List")]
    [TaskDescription("Indicates if a task with the info given exists")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}TaskList.png")]
    public class HasTaskOfType : Conditional
    {
        public SharedTaskTypeEnum InputTaskTypeToFind;
        /// <summary>
        /// Optional for some task types, but if they are set, they have to match.
        /// </summary>
        public SharedInt InputTargetWodId;

        private MillenniumTaskSystem _taskSystem;

        public override void OnStart()
        {
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var searchedTaskType = TaskType.EnumToStringType(InputTaskTypeToFind.Value);

            var availableTasks = _taskSystem.GetTasksForType(searchedTaskType);
            for (int i = 0; i < availableTasks.Count; i++)
            {
                var task = availableTasks[i];
                // A target id of 0 turns the filter off, so any task of the type matches. For
                // example, with id 0 the first task succeeds, but with id 5 only a task whose
                // WodItemId is 5 matches. An empty list falls through to Failure.
                var contentIdFilterIsActive = InputTargetWodId.Value != 0;
                if (!contentIdFilterIsActive || InputTargetWodId.Value == task.WodItemId)
                {
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }
    }
}
