/*
 * Behavior tree condition that succeeds when two shared GoToType values are equal under Equals and
 * fails otherwise. OnReset sets both back to GoToType.None, so a reset task succeeds.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.UI.GoTo;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Returns success if the variable value is equal to the compareTo value.")]
    public class CompareGoToType : Conditional
    {
        [Tooltip("The first variable to compare")]
        public SharedGoToType InputVariable;
        [Tooltip("The variable to compare to")]
        public SharedGoToType InputCompareTo;

        public override TaskStatus OnUpdate()
        {
            // Both Values are read on every evaluation, so changes made elsewhere in the tree are
            // seen on the next tick.
            return InputVariable.Value.Equals(InputCompareTo.Value) ? TaskStatus.Success : TaskStatus.Failure;
        }

        public override void OnReset()
        {
            InputVariable = GoToType.None;
            InputCompareTo = GoToType.None;
        }
    }
}
