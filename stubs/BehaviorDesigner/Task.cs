// Stand-in for the Behavior Designer runtime (BehaviorDesigner.Runtime.Tasks.Task): the base of every
// node of a behaviour tree, with the hooks the tree calls.
namespace BehaviorDesigner.Runtime.Tasks
{
	public abstract class Task
	{
		/// <summary>The tree this task belongs to, set before OnAwake.</summary>
		public BehaviorTree Owner { get; internal set; }

		internal bool IsStarted { get; private set; }

		/// <summary>Called once, the first time the owning tree starts.</summary>
		public virtual void OnAwake()
		{
		}

		/// <summary>Called each time the task begins to run.</summary>
		public virtual void OnStart()
		{
		}

		/// <summary>Called every tick while the task runs; Running keeps it running.</summary>
		public virtual TaskStatus OnUpdate()
		{
			return TaskStatus.Success;
		}

		/// <summary>Called when the task stops running, whether it finished or was aborted.</summary>
		public virtual void OnEnd()
		{
		}

		/// <summary>Called when the owning tree restarts with ResetValuesOnRestart set.</summary>
		public virtual void OnReset()
		{
		}

		/// <summary>Called on every task of the tree when the tree ends or is disabled.</summary>
		public virtual void OnBehaviorComplete()
		{
		}

		internal TaskStatus Run()
		{
			if (!IsStarted)
			{
				IsStarted = true;
				Begin();
				OnStart();
			}

			TaskStatus status = Execute();
			if (status != TaskStatus.Running && IsStarted)
			{
				IsStarted = false;
				OnEnd();
			}

			return status;
		}

		internal virtual void Begin()
		{
		}

		internal virtual TaskStatus Execute()
		{
			return OnUpdate();
		}

		internal virtual void Abort()
		{
			if (IsStarted)
			{
				IsStarted = false;
				OnEnd();
			}
		}
	}
}
