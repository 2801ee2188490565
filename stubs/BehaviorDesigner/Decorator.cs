// Stand-in for the Behavior Designer runtime (BehaviorDesigner.Runtime.Tasks.Decorator): a task with
// one child that it runs again, one run a tick, as long as CanExecute allows.
namespace BehaviorDesigner.Runtime.Tasks
{
	public abstract class Decorator : ParentTask
	{
		private TaskStatus _lastChildStatus;

		/// <summary>Asked before each run of the child; by default the child runs once.</summary>
		public virtual bool CanExecute()
		{
			return _lastChildStatus == TaskStatus.Inactive;
		}

		/// <summary>Called after each run of the child with the status it ended with.</summary>
		public virtual void OnChildExecuted(TaskStatus childStatus)
		{
		}

		internal override void Begin()
		{
			_lastChildStatus = TaskStatus.Inactive;
		}

		/// <summary>
		/// Ends with the status of the child's last run, or Success when the child never ran.
		/// </summary>
		internal override TaskStatus Execute()
		{
			Task child = Children[0];
			if (!child.IsStarted && !CanExecute())
			{
				return _lastChildStatus == TaskStatus.Inactive ? TaskStatus.Success : _lastChildStatus;
			}

			TaskStatus status = child.Run();
			if (!Owner.IsActive)
			{
				return TaskStatus.Inactive;
			}

			if (status != TaskStatus.Running)
			{
				_lastChildStatus = status;
				OnChildExecuted(status);
			}

			return TaskStatus.Running;
		}
	}
}
