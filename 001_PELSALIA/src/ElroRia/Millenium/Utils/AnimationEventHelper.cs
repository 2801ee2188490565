/*
 * Relays a typed id to subscribers of OnAnimationEvent when CallAnimationEvent is invoked, and
 * does nothing when nobody listens; ClearEventListeners drops every subscriber at once.
 */
namespace ElroRia.Millenium.Utils
{
    using System;
    using UnityEngine;

    public class AnimationEventHelper<T> : MonoBehaviour
    {
        #region Events

        public event Action<T> OnAnimationEvent;

        #endregion Events

        #region Public methods

        public void CallAnimationEvent(T id)
        {
            if (OnAnimationEvent != null)
            {
                OnAnimationEvent(id);
            }
        }

        public void ClearEventListeners()
        {
            OnAnimationEvent = null;
        }

        #endregion Public methods
    }
}
