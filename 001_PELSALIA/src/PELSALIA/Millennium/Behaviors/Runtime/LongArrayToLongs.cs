/*
 * Action that copies a long array into separate shared longs by index and always returns Success.
 * Input elements beyond the output count are dropped, outputs beyond the input length are set to
 * zero, and a null input counts as empty, so [5] into three outputs gives 5, 0, 0, and [5, 6, 7]
 * into two gives 5, 6.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Maps each entry of a given array to an individial shared long. Ignores elements not mapped, sets longs as zero when array is smaller.")]
    public class LongArrayToLongs : Action
    {
        public SharedLongArray InputSharedLongArray;
        public SharedLong[] OutputSharedLongs;

        public override TaskStatus OnUpdate()
        {
            if (OutputSharedLongs != null && OutputSharedLongs.Length > 0)
            {
                var longArray = InputSharedLongArray.Value;
                var numOfLongsToMap = System.Math.Min(longArray?.Length ?? 0, OutputSharedLongs.Length);
                for (var i = 0; i < numOfLongsToMap; i++)
                {
                    OutputSharedLongs[i].SetValue(longArray[i]);
                }

                for (var i = numOfLongsToMap; i < OutputSharedLongs.Length; i++)
                {
                    OutputSharedLongs[i].SetValue(default(long));
                }
            }

            return TaskStatus.Success;
        }
    }
}
