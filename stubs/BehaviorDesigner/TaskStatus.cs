// Stand-in for the Behavior Designer runtime (BehaviorDesigner.Runtime.Tasks.TaskStatus): the state
// a task reports each tick.
namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus
	{
		Inactive,
		Failure,
		Success,
		Running
	}
}
