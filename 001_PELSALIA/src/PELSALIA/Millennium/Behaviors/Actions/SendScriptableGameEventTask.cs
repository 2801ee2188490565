/*
 * Fires the scriptable game event held in a shared variable as a behavior-tree action and reports
 * whether sending worked.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Actions.SharedVariables;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("Events")]
    [TaskDescription("Sends a specified ScriptableGameEvent")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Signal.png")]
    public class SendScriptableGameEventTask : BehaviorDesigner.Runtime.Tasks.Action
    {
        [Tooltip("ScriptableGameEvent to send")]
        public SharedScriptableGameEvent InputEventHolder;

        TaskStatus _status;
        
        public override void OnStart()
        {
            base.OnStart();
            
            _status = TaskStatus.Inactive; 
        }

        public override TaskStatus OnUpdate()
        {
            // If the holder is unset, nothing is sent and the task keeps returning Running.
            _status = TaskStatus.Running;
            
            if (InputEventHolder != null)
            {
                // Any exception from sending is logged as a warning and becomes Failure instead of
                // propagating into the tree.
                try
                {
                    InputEventHolder.Value.SendEvent();
                    _status = TaskStatus.Success;
                }
                catch (Exception exception)
                {
                    Debug.LogWarning(exception);
                    _status = TaskStatus.Failure;
                }
            }

            return _status;
        }
    }
}
