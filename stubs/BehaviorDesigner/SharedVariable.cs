// Stand-in for the Behavior Designer runtime's shared variables (BehaviorDesigner.Runtime.SharedVariable):
// a value box that tasks of one tree pass among each other.
namespace BehaviorDesigner.Runtime
{
	public abstract class SharedVariable
	{
		/// <summary>In a task's field: the tree variable of this name it stands for (see BehaviorTree).</summary>
		public string Name { get; set; }

		/// <summary>
		/// In a tree variable: "Full.Type.Name/Property", a property of that component on the tree's
		/// object, which the variable reads and writes in place of a value of its own.
		/// </summary>
		public string PropertyMapping { get; set; }

		internal System.Func<object> MappedGet;
		internal System.Action<object> MappedSet;
	}

	public abstract class SharedVariable<T> : SharedVariable
	{
		protected T mValue;

		public T Value
		{
			get { return MappedGet != null ? (T)MappedGet() : mValue; }
			set { SetValue(value); }
		}

		public void SetValue(T value)
		{
			if (MappedSet != null)
				MappedSet(value);
			else
				mValue = value;
		}
	}
}
