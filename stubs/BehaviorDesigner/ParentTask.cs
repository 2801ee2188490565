// Stand-in for the Behavior Designer runtime (BehaviorDesigner.Runtime.Tasks.ParentTask): a task with
// child tasks.
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks
{
	public abstract class ParentTask : Task
	{
		public List<Task> Children = new List<Task>();

		internal override void Abort()
		{
			for (int i = 0; i < Children.Count; i++)
			{
				Children[i].Abort();
			}

			base.Abort();
		}
	}
}
