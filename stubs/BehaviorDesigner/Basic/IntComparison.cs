// Stand-in for the Behavior Designer runtime's IntComparison task (BehaviorDesigner.Runtime.Tasks.Basic.Math):
// the project uses only its Operation enum.
namespace BehaviorDesigner.Runtime.Tasks.Basic.Math
{
	public class IntComparison : Conditional
	{
		public enum Operation
		{
			LessThan,
			LessThanOrEqualTo,
			EqualTo,
			NotEqualTo,
			GreaterThanOrEqualTo,
			GreaterThan
		}
	}
}
