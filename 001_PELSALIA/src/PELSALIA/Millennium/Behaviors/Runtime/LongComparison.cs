/*
 * Behavior-tree conditional that compares two shared longs with the operator chosen in
 * InputOperation and returns Success when the comparison holds, Failure otherwise; OnReset
 * restores LessThan with both values zero.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    // Check if an long's value compares to another
    [TaskCategory("Basic/Math")]
    [TaskDescription("Performs comparison between two longs: less than, less than or equal to, equal to, not equal to, greater than or equal to, or greater than.")]
    public class LongComparison : Conditional
    {
        public enum Operation { LessThan, LessThanOrEqualTo, EqualTo, NotEqualTo, GreaterThanOrEqualTo, GreaterThan }

        [Tooltip("The operation to perform")]
        public Operation InputOperation = Operation.LessThan;
        [Tooltip("The first long")]
        public SharedLong InputLong1;
        [Tooltip("The second long")]
        public SharedLong InputLong2;

        public override TaskStatus OnUpdate()
        {
            // Each case reads both Value properties at the moment of the tick, so the result
            // follows whatever other tasks last wrote to those shared variables. For example,
            // GreaterThanOrEqualTo with 5 and 5 succeeds, while GreaterThan with the same values
            // fails.
            switch (InputOperation)
            {
                case Operation.LessThan:
                    return InputLong1.Value < InputLong2.Value ? TaskStatus.Success : TaskStatus.Failure;
                case Operation.LessThanOrEqualTo:
                    return InputLong1.Value <= InputLong2.Value ? TaskStatus.Success : TaskStatus.Failure;
                case Operation.EqualTo:
                    return InputLong1.Value == InputLong2.Value ? TaskStatus.Success : TaskStatus.Failure;
                case Operation.NotEqualTo:
                    return InputLong1.Value != InputLong2.Value ? TaskStatus.Success : TaskStatus.Failure;
                case Operation.GreaterThanOrEqualTo:
                    return InputLong1.Value >= InputLong2.Value ? TaskStatus.Success : TaskStatus.Failure;
                case Operation.GreaterThan:
                    return InputLong1.Value > InputLong2.Value ? TaskStatus.Success : TaskStatus.Failure;
            }
            // Reached only when InputOperation holds a value outside the six named members, which
            // is treated as Failure.
            return TaskStatus.Failure;
        }

        // Reset to the default values
        public override void OnReset()
        {
            InputOperation = Operation.LessThan;
            InputLong1.Value = 0;
            InputLong2.Value = 0;
        }
    }
}
