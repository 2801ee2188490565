/*
 * Condition that succeeds when two shared mission types are equal and fails otherwise.
 */
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;

namespace PELSALIA.Millennium.Behaviors.Actions.SharedVariables
{
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Returns success if the variable value is equal to the compareTo value.")]
    public class CompareSharedMissionType : Conditional
    {
        [Tooltip("The first variable to compare")]
        public SharedMissionType Variable;
        [Tooltip("The variable to compare to")]
        public SharedMissionType CompareTo;

        public override TaskStatus OnUpdate()
        {
            // Uses the value's Equals, so the result follows that type's own equality.
            return Variable.Value.Equals(CompareTo.Value) ? TaskStatus.Success : TaskStatus.Failure;
        }

        public override void OnReset()
        {
            // Reset clears both references, so they must be assigned again before the next update.
            Variable = null;
            CompareTo = null;
        }
    }
}
