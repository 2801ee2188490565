/*
 * Action that combines two shared longs with the operation in InputOperation, writes the result to
 * OutputResult and returns Success; OnReset sets Add and zeroes all three values.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    [TaskCategory("Basic/Math")]
    [TaskDescription("Performs a math operation on two longs: Add, Subtract, Multiply, Divide, Min, or Max.")]
    public class LongOperator : Action
    {
        public enum Operation { Add, Subtract, Multiply, Divide, Min, Max, Modulo, }

        [Tooltip("The operation to perform")]
        public Operation InputOperation = Operation.Add;
        [Tooltip("The first integer")]
        public SharedLong InputLong1;
        [Tooltip("The second integer")]
        public SharedLong InputLong2;
        [Tooltip("The variable to store the result")]
        [RequiredField]
        public SharedLong OutputResult;

        public override TaskStatus OnUpdate()
        {
            switch (InputOperation)
            {
                case Operation.Add: OutputResult.Value = InputLong1.Value + InputLong2.Value; break;
                case Operation.Subtract: OutputResult.Value = InputLong1.Value - InputLong2.Value; break;
                case Operation.Multiply: OutputResult.Value = InputLong1.Value * InputLong2.Value; break;
                // Integer division truncates toward zero, so 7 / 2 gives 3 and -7 / 2 gives -3; a
                // zero second value makes this division, and the modulo below, throw
                // DivideByZeroException.
                case Operation.Divide: OutputResult.Value = InputLong1.Value / InputLong2.Value; break;
                case Operation.Min: OutputResult.Value = Min(InputLong1.Value, InputLong2.Value); break;
                case Operation.Max: OutputResult.Value = Max(InputLong1.Value, InputLong2.Value); break;
                // The remainder takes the sign of the first value: -7 % 3 gives -1 and 7 % -3
                // gives 1.
                case Operation.Modulo: OutputResult.Value = InputLong1.Value % InputLong2.Value; break;
            }
            return TaskStatus.Success;
        }

        /// <summary>
        /// When both values are equal either one is returned, which is the same number; Max below
        /// mirrors this.
        /// </summary>
        private static long Min(long first, long second)
        {
            return second > first ? first : second;
        }

        private static long Max(long first, long second)
        {
            return second > first ? second : first;
        }

        // Reset to the default values
        public override void OnReset()
        {
            InputOperation = Operation.Add;
            InputLong1.Value = 0;
            InputLong2.Value = 0;
            OutputResult.Value = 0;
        }
    }
}
