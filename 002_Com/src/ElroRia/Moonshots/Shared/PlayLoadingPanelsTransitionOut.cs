/*
 * Event asking for the loading-panel transition out, carrying the callback to run when it
 * completes; this class only stores it.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public class PlayLoadingPanelsTransitionOut : GameEvent
    {
        // properties

        public Action OnComplete { get; private set; }

        //methods

        public PlayLoadingPanelsTransitionOut Set(Action onComplete)
        {
            OnComplete = onComplete;

            return this;
        }
    }
}
