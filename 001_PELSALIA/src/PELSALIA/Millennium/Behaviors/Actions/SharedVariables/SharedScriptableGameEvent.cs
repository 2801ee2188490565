/*
 * Shared behavior tree variable that holds a ScriptableGameEvent. Its implicit conversion wraps a
 * plain event in a new shared variable.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.SharedVariables
{
    [Serializable]
    public class SharedScriptableGameEvent : SharedVariable<ScriptableGameEvent>
    {
        public static implicit operator SharedScriptableGameEvent(ScriptableGameEvent value)
        {
            // Sets the stored value directly through mValue.
            return new SharedScriptableGameEvent() { mValue = value };
        }
    }
}
