// Stand-in for the Behavior Designer runtime's BehaviorTree component (BehaviorDesigner.Runtime):
// runs a tree of tasks while the component is enabled, one tick a BehaviorManager update.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class BehaviorTree : MonoBehaviour
	{
		/// <summary>The tree's tasks and variables as JSON (see TaskReader), as the editor saves a tree.</summary>
		[SerializeField]
		private string _taskData;

		/// <summary>The engine objects the tasks' fields name.</summary>
		[SerializeField]
		private List<Object> _unityObjects = new List<Object>();

		private readonly List<Task> _tasks = new List<Task>();
		private bool _awoken;
		private bool _hasRun;
		private BehaviorManager _manager;

		/// <summary>When set, a restart calls OnReset on every task before it runs again.</summary>
		public bool ResetValuesOnRestart { get; set; } = true;

		/// <summary>The entry task of the tree (what the tree's asset holds in the editor).</summary>
		public Task RootTask { get; set; }

		/// <summary>The tree's variables, which the tasks' shared fields of the same name stand for.</summary>
		public List<SharedVariable> Variables { get; set; } = new List<SharedVariable>();

		/// <summary>Running while the tree runs, then the root's final status; Inactive when stopped.</summary>
		public TaskStatus ExecutionStatus { get; private set; }

		internal bool IsActive { get; private set; }

		private void OnEnable()
		{
			if (RootTask == null && !string.IsNullOrEmpty(_taskData))
			{
				Deserialize();
			}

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

		/// <summary>
		/// Reads the tasks and variables from the tree's data; a variable with a property mapping
		/// reads and writes that property of the tree's object, and each task field naming a variable
		/// is that variable.
		/// </summary>
		private void Deserialize()
		{
			using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(_taskData))
			{
				System.Text.Json.JsonElement root = doc.RootElement;
				if (root.TryGetProperty("Variables", out System.Text.Json.JsonElement variables))
				{
					Variables = (List<SharedVariable>)TaskReader.Read(variables, typeof(List<SharedVariable>), _unityObjects);
				}

				RootTask = (Task)TaskReader.Read(root.GetProperty("RootTask"), typeof(Task), _unityObjects);
			}

			foreach (SharedVariable variable in Variables)
			{
				if (!string.IsNullOrEmpty(variable.PropertyMapping))
				{
					string[] mapping = variable.PropertyMapping.Split('/');
					System.Type type = TaskReader.FindType(mapping[0]);
					Component owner = GetComponent(type);
					System.Reflection.PropertyInfo property = type.GetProperty(mapping[1]);
					variable.MappedGet = () => property.GetValue(owner);
					variable.MappedSet = value => property.SetValue(owner, value);
				}
			}

			_tasks.Clear();
			Collect(RootTask);
			foreach (Task task in _tasks)
			{
				foreach (System.Reflection.FieldInfo field in TaskReader.Fields(task.GetType()))
				{
					var shared = field.GetValue(task) as SharedVariable;
					if (shared != null && !string.IsNullOrEmpty(shared.Name))
					{
						SharedVariable variable = Variables.Find(v => v.Name == shared.Name);
						field.SetValue(task, variable ?? throw new System.ArgumentException("No tree variable " + shared.Name));
					}
				}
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
