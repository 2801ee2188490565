// Stand-in for the Behavior Designer runtime (BehaviorDesigner.Runtime.Tasks.Conditional): a leaf
// task that checks something.
namespace BehaviorDesigner.Runtime.Tasks
{
	public abstract class Conditional : Task
	{
	}
}
