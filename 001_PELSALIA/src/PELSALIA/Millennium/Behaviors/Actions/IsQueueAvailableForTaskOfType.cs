/*
 * Behavior tree condition that turns the configured task type enum into its string form and
 * succeeds when the task system reports at least one free queue for it. The system is resolved
 * through the ITaskSystem interface and fetched in OnStart, so it is looked up again each time the
 * task starts.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Task List")]
    [TaskDescription("Indicates if there is any available queue for the given task type")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}TaskList.png")]
    public class IsQueueAvailableForTaskOfType : Conditional
    {
        public SharedTaskTypeEnum InputTaskTypeToFind;

        private ITaskSystem _taskSystem;

        public override void OnStart()
        {
            _taskSystem = Systems.Get<ITaskSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var searchedTaskType = TaskType.EnumToStringType(InputTaskTypeToFind.Value);

            int queuesAvailable = _taskSystem.CountAvailableQueuesForType(searchedTaskType);

            return queuesAvailable > 0 ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
