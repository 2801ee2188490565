// Stand-in for the Behavior Designer runtime (BehaviorDesigner.Runtime.Tasks.Action): a leaf task
// that does something.
namespace BehaviorDesigner.Runtime.Tasks
{
	public abstract class Action : Task
	{
	}
}
