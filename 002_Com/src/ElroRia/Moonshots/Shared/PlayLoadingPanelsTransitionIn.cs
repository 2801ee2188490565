/*
 * Event asking for the loading-panel transition in, carrying the callback to run when it
 * completes; this class only stores it.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public class PlayLoadingPanelsTransitionIn : GameEvent
    {
        // properties

        public Action OnComplete { get; private set; }

        //methods

        public PlayLoadingPanelsTransitionIn Set(Action onComplete)
        {
            OnComplete = onComplete;

            return this;
        }
    }
}
