/*
 * Behavior-tree conditional that compares two long arrays element by element with one chosen
 * operator and succeeds only when every pair passes. A null array on either side or a length
 * mismatch fails at once, while two empty arrays succeed because the loop never runs. OnReset
 * restores LessThan with empty arrays.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    [TaskCategory("Basic/Math")]
    [TaskDescription("Performs comparison between every single entry between two long arrays: less than, less than or equal to, equal to, not equal to, greater than or equal to, or greater than. Fails when arrays are of different sizes.")]
    public class LongArrayComparison : Conditional
    {
        public enum Operation { LessThan, LessThanOrEqualTo, EqualTo, NotEqualTo, GreaterThanOrEqualTo, GreaterThan }

        [Tooltip("The operation to perform")]
        public Operation InputOperation = Operation.LessThan;
        [Tooltip("The first long")]
        public SharedLongArray InputLong1;
        [Tooltip("The second long")]
        public SharedLongArray InputLong2;

        public override TaskStatus OnUpdate()
        {
            var long1 = InputLong1.Value;
            var long2 = InputLong2.Value;

            if (long1 == null || long2 == null || long1.Length != long2.Length)
            {
                return TaskStatus.Failure;
            }

            var result = TaskStatus.Success;

            // The loop stops at the first failing pair because result is part of its condition.
            // Example with LessThan, [1, 2] against [2, 2]: index 0 gives 1 < 2, Success; index 1
            // gives 2 < 2, Failure, and that is returned. NotEqualTo likewise needs every pair to
            // differ, not just one.
            for (var i = 0; i < long1.Length && result == TaskStatus.Success; i++)
            {
                var actual1 = long1[i];
                var actual2 = long2[i];

                switch (InputOperation)
                {
                    case Operation.LessThan:
                        result = actual1 < actual2 ? TaskStatus.Success : TaskStatus.Failure;
                        break;
                    case Operation.LessThanOrEqualTo:
                        result = actual1 <= actual2 ? TaskStatus.Success : TaskStatus.Failure;
                        break;
                    case Operation.EqualTo:
                        result = actual1 == actual2 ? TaskStatus.Success : TaskStatus.Failure;
                        break;
                    case Operation.NotEqualTo:
                        result = actual1 != actual2 ? TaskStatus.Success : TaskStatus.Failure;
                        break;
                    case Operation.GreaterThanOrEqualTo:
                        result = actual1 >= actual2 ? TaskStatus.Success : TaskStatus.Failure;
                        break;
                    case Operation.GreaterThan:
                        result = actual1 > actual2 ? TaskStatus.Success : TaskStatus.Failure;
                        break;
                }
            }

            return result;
        }

        // Reset to the default values
        public override void OnReset()
        {
            InputOperation = Operation.LessThan;
            // Writes Value, so the shared variable objects themselves are kept and only their
            // arrays are replaced with empty ones.
            InputLong1.Value = new long[0];
            InputLong2.Value = new long[0];
        }
    }
}
