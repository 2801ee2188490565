/*
 * Behavior tree condition that succeeds when two shared long values are numerically equal and
 * fails otherwise. OnReset sets both to 0, so a reset task succeeds.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Returns success if the variable value is equal to the compareTo value.")]
    public class CompareSharedLong : Conditional
    {
        [Tooltip("The first variable to compare")]
        public SharedLong InputVariable;
        [Tooltip("The variable to compare to")]
        public SharedLong InputCompareTo;

        public override TaskStatus OnUpdate()
        {
            // long.Equals compares by value, and both Values are read fresh on each tick.
            return InputVariable.Value.Equals(InputCompareTo.Value) ? TaskStatus.Success : TaskStatus.Failure;
        }

        public override void OnReset()
        {
            InputVariable = 0;
            InputCompareTo = 0;
        }
    }
}
