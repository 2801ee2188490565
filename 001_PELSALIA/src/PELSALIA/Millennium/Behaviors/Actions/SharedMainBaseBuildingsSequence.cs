/*
 * Behavior Designer shared variable for a MainBaseBuildingsSequence; the implicit conversion wraps
 * a plain value in a new shared variable.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
    using System;
    using BehaviorDesigner.Runtime;

    [Serializable]
    public class SharedMainBaseBuildingsSequence : SharedVariable<MainBaseBuildingsSequence>
    {
        public static implicit operator SharedMainBaseBuildingsSequence(MainBaseBuildingsSequence value)
        {
            return new SharedMainBaseBuildingsSequence { mValue = value };
        }
    }
}
