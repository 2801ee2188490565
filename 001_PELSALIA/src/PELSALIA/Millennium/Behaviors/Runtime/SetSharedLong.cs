/*
 * Action that copies the long held by InputTargetValue into OutputTargetVariable and returns
 * Success.
 */
using BehaviorDesigner.Runtime.Tasks;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Sets the SharedLong variable to the specified object. Returns Success.")]
    public class SetSharedLong : Action
    {
        [Tooltip("The value to set the SharedLong to")]
        public SharedLong InputTargetValue;
        [Tooltip("The SharedLong to set")]
        [RequiredField]
        public SharedLong OutputTargetVariable;

        public override TaskStatus OnUpdate()
        {
            OutputTargetVariable.Value = InputTargetValue.Value;
            return TaskStatus.Success;
        }

        public override void OnReset()
        {
            // These assignments use SharedLong's implicit conversion, so OnReset swaps in new
            // SharedLong objects holding zero instead of writing Value.
            InputTargetValue = 0L;
            OutputTargetVariable = 0L;
        }
    }
}
