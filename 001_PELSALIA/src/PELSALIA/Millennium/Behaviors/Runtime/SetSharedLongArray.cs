/*
 * Action that writes a fresh copy of InputTargetValue's array into OutputTargetVariable and
 * returns Success, so later element writes through either variable do not show in the other.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Sets the SharedLongArray variable to the specified object. Returns Success.")]
    public class SetSharedLongArray : Action
    {
        [Tooltip("The value to set the SharedLongArray to")]
        public SharedLongArray InputTargetValue;
        [Tooltip("The SharedLongArray to set")]
        [RequiredField]
        public SharedLongArray OutputTargetVariable;

        public override TaskStatus OnUpdate()
        {
            // copy instead of setting reference.
            var sharedArray = InputTargetValue.Value;
            var copiedArray = new long[sharedArray.Length];
            System.Array.Copy(sharedArray, copiedArray, sharedArray.Length);

            OutputTargetVariable.SetValue(copiedArray);
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
            // Uses SharedLongArray's implicit conversion, replacing both shared variable objects
            // with new ones holding empty arrays.
            InputTargetValue = new long[0];
            OutputTargetVariable = new long[0];
        }
    }
}
