/*
 * A coroutine yield that resumes when the condition delegate returns true or a real-time deadline
 * passes, whichever comes first.
 */
using UnityEngine;

namespace ElroRia.Millenium.Utils
{
    public class WaitForSecondsOrCondition : CustomYieldInstruction
    {
        public delegate bool CustomCondition();

        private float _waitTime;
        private CustomCondition _condition;

        public WaitForSecondsOrCondition(float seconds, CustomCondition yieldCondition)
        {
            _condition = yieldCondition;
            _waitTime = Time.realtimeSinceStartup + seconds;
        }

        public override bool keepWaiting
        {
            get
            {
                // The condition is checked every frame; e.g. created at 10.0 with 2 seconds,
                // waiting stops by 12.0.
                return !_condition() && Time.realtimeSinceStartup < _waitTime;
            }
        }
    }
}
