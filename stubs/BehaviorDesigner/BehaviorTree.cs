// Stand-in for the Behavior Designer runtime's BehaviorTree component (BehaviorDesigner.Runtime):
// runs a tree of tasks while the component is enabled, one tick a BehaviorManager update.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class BehaviorTree : MonoBehaviour
	{
		private readonly List<Task> _tasks = new List<Task>();
		private bool _awoken;
		private bool _hasRun;
		private BehaviorManager _manager;

		/// <summary>When set, a restart calls OnReset on every task before it runs again.</summary>
		public bool ResetValuesOnRestart { get; set; } = true;

		/// <summary>The entry task of the tree (what the tree's asset holds in the editor).</summary>
		public Task RootTask { get; set; }

		/// <summary>Running while the tree runs, then the root's final status; Inactive when stopped.</summary>
		public TaskStatus ExecutionStatus { get; private set; }

		internal bool IsActive { get; private set; }

		private void OnEnable()
		{
			if (IsActive || RootTask == null)
			{
				return;
			}

			_tasks.Clear();
			Collect(RootTask);
			if (!_awoken)
			{
				_awoken = true;
				foreach (Task task in _tasks)
				{
					task.Owner = this;
				}

				foreach (Task task in _tasks)
				{
					task.OnAwake();
				}
			}
			else if (_hasRun && ResetValuesOnRestart)
			{
				foreach (Task task in _tasks)
				{
					task.OnReset();
				}
			}

			_hasRun = true;
			IsActive = true;
			ExecutionStatus = TaskStatus.Running;
			_manager = BehaviorManager.GetOrCreate();
			_manager.Add(this);
		}

		private void OnDisable()
		{
			if (!IsActive)
			{
				return;
			}

			RootTask.Abort();
			End(TaskStatus.Inactive);
		}

		internal void Tick()
		{
			if (!IsActive)
			{
				return;
			}

			TaskStatus status = RootTask.Run();
			if (IsActive && status != TaskStatus.Running)
			{
				End(status);
			}
		}

		private void End(TaskStatus status)
		{
			IsActive = false;
			ExecutionStatus = status;
			if (_manager != null)
			{
				_manager.Remove(this);
				_manager = null;
			}

			foreach (Task task in _tasks)
			{
				task.OnBehaviorComplete();
			}
		}

		private void Collect(Task task)
		{
			_tasks.Add(task);
			var parent = task as ParentTask;
			if (parent != null)
			{
				foreach (Task child in parent.Children)
				{
					Collect(child);
				}
			}
		}
	}
}
