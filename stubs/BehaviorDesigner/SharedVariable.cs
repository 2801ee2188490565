// Stand-in for the Behavior Designer runtime's shared variables (BehaviorDesigner.Runtime.SharedVariable):
// a value box that tasks of one tree pass among each other.
namespace BehaviorDesigner.Runtime
{
	public abstract class SharedVariable
	{
	}

	public abstract class SharedVariable<T> : SharedVariable
	{
		protected T mValue;

		public T Value
		{
			get { return mValue; }
			set { mValue = value; }
		}

		public void SetValue(T value)
		{
			mValue = value;
		}
	}
}
