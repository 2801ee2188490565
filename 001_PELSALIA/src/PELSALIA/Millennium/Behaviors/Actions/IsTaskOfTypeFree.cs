/*
 * Behavior tree condition that succeeds when a task of the configured type exists that can be
 * skipped for free, optionally limited to one target id. Tasks are fetched from the task system by
 * string type. Only tasks that implement IFreeSkippableTask with IsFreeToSkip set are considered,
 * and the first one that also passes the id filter succeeds.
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
    [TaskDescription("Indicates if a task of the given type is free, fails when no task or when it is not free.")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}TaskList.png")]
    public class IsTaskOfTypeFree : Conditional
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
                // Tasks that do not implement the interface are passed over, as are tasks that are
                // not free right now. So having no tasks, or no free ones, gives Failure.
                if (task is IFreeSkippableTask freeTask && freeTask.IsFreeToSkip)
                {
                    // As in HasTaskOfType, an id of 0 accepts any free task of the type, while a
                    // nonzero id must equal WodItemId.
                    var contentIdFilterIsActive = InputTargetWodId.Value != 0;
                    if (!contentIdFilterIsActive || InputTargetWodId.Value == task.WodItemId)
                    {
                        return TaskStatus.Success;
                    }
                }
            }

            return TaskStatus.Failure;
        }
    }
}
