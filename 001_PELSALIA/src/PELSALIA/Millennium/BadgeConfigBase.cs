/*
 * Base for badge assets that compute a number and hand it to a widget's callback. Each serialized
 * event type becomes a listener that routes to CheckForChanges. Initialize stores the owner and
 * the callback, then runs a first check. AddListeners begins by calling RemoveListeners, which
 * also clears OnCheckForChanges, so AddListeners must be called before Initialize or the callback
 * is lost.
 */
using System;
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public abstract class BadgeConfigBase : ScriptableObject, IValidateAssetCallbackReceiver
    {
        [SerializeField] private ScriptableGameEventType[] _eventsToCheckForChanges = default;

        protected Action<int> OnCheckForChanges;
        protected Widget WidgetOwner;

        public virtual void AddListeners()
        {
            RemoveListeners();

            for (var index = 0; index < _eventsToCheckForChanges.Length; index++)
            {
                var scriptableReference = _eventsToCheckForChanges[index];
                var eventType = scriptableReference.GetEventType();

                // Every listed event type gets the same handler, and the event data itself is
                // ignored.
                EventsManager.AddTypedListener(eventType, ActivateTrigger);
            }
        }

        public virtual void RemoveListeners()
        {
            for (var index = 0; index < _eventsToCheckForChanges.Length; index++)
            {
                var scriptableReference = _eventsToCheckForChanges[index];
                var eventType = scriptableReference.GetEventType();

                EventsManager.RemoveTypedListener(eventType, ActivateTrigger);
            }

            OnCheckForChanges = null;
        }

        public abstract void CheckForChanges();

        private void ActivateTrigger(IGameEvent eventData)
        {
            CheckForChanges();
        }

        public void Initialize(Widget widgetOwner, Action<int> onCheckForChanges)
        {
            WidgetOwner = widgetOwner;
            OnCheckForChanges = onCheckForChanges;
            CheckForChanges();
        }

        public virtual bool IsAssetValid()
        {
            // The asset counts as valid only when no entry in the event list is null.
            return !CollectionUtils.HasAnyNullElement(_eventsToCheckForChanges);
        }
    }
}
