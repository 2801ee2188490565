// Stand-in for the Behavior Designer runtime (BehaviorDesigner.Runtime.Tasks.Selector): runs its
// children in order until one succeeds.
namespace BehaviorDesigner.Runtime.Tasks
{
	public class Selector : ParentTask
	{
		private int _index;

		internal override void Begin()
		{
			_index = 0;
		}

		internal override TaskStatus Execute()
		{
			while (_index < Children.Count)
			{
				TaskStatus status = Children[_index].Run();
				if (!Owner.IsActive)
				{
					return TaskStatus.Inactive;
				}

				if (status != TaskStatus.Failure)
				{
					return status;
				}

				_index++;
			}

			return TaskStatus.Failure;
		}
	}
}
