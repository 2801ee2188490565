/*
 * Stays Running as a behavior-tree conditional until a decisive game event arrives, then ends with
 * Success or Failure. Subclasses name one event type to listen for and classify each instance as
 * accepted, rejected or ignored. Designers add extra event types, singly or in bundles, whose
 * arrival fails the task. OnAwake builds the deduplicated reject list once, OnStart resets the
 * flags and subscribes, and the first decisive event unsubscribes everything so later events
 * cannot change the result.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.ScriptableTypes;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    public abstract class WaitUntilEventTask : Conditional
    {
        protected const string TASK_DESCRIPTION = "Waits until any given event is received. Only the expected one by this class will succeed, all others will fail.";
        
        #region Attribute (not serialized)
        /// <summary>
        /// Filled once in OnAwake and read by both subscribe and unsubscribe, so the two always
        /// cover the same types.
        /// </summary>
        private readonly IList<Type> _rejectWhenEvents = new List<Type>();
        
        private bool _hasReceivedAnyEvent;
        private bool _hasReceivedExpectedEvent;
        
        [Tooltip("Already bundled events that will reject this task when any of them is received. Use as convenience to avoid duplicating the same events.")]
        public BundledScriptableGameEventType[] InputRejectWhenAnyEvent;
        
        [Tooltip("Events that will reject this task when received.")]
        public ScriptableGameEventType[] InputRejectWhenEvents;
        #endregion
        
        /// <summary>
        /// IgnoreEvent keeps the task waiting; AcceptEvent ends it with Success; RejectEvent ends
        /// it with Failure.
        /// </summary>
        protected enum ReactToEventType
        {
            IgnoreEvent,
            AcceptEvent,
            RejectEvent
        }

        protected abstract Type GetGameEventToListen();
        protected abstract ReactToEventType IsGameEventExpected(IGameEvent gameEvent);

        public sealed override void OnAwake()
        {
            // Populate the reject list in awake to help performance later on
            var hashSetOfEvents = new HashSet<Type>();
            
            if (InputRejectWhenEvents != null)
            {
                for (int i = 0; i < InputRejectWhenEvents.Length; i++)
                {
                    var scriptableGameEvent = InputRejectWhenEvents[i];
                    var eventType = scriptableGameEvent.GetEventType();
                    // Entries whose type resolves to null are skipped rather than subscribed.
                    if (eventType != null)
                    {
                        hashSetOfEvents.Add(eventType);
                    }
                }
            }
            
            if (InputRejectWhenAnyEvent != null)
            {
                for (int i = 0; i < InputRejectWhenAnyEvent.Length; i++)
                {
                    var scriptableGameEvent = InputRejectWhenAnyEvent[i];
                    foreach (var eventType in scriptableGameEvent.GetEventTypes())
                    {
                        // A type listed both singly and in a bundle, or in two bundles, is kept
                        // once by the set and so gets one subscription.
                        hashSetOfEvents.Add(eventType);
                    }
                }
            }

            // Unbox the hashSet into a List
            foreach (var hashEventType in hashSetOfEvents)
            {
                _rejectWhenEvents.Add(hashEventType);
            }    
        }

        public sealed override void OnStart()
        {
            _hasReceivedExpectedEvent = false;
            _hasReceivedAnyEvent = false;
            
            // Clearing first avoids stacking a second set of listeners when the task restarts
            // without having completed.
            RemoveAllListeners();
            AddListeners();
        }

        private void AddListeners()
        {
            // Start listening on all types related to the desired event and the rejections
            var eventTypeToListen = GetGameEventToListen();
            
            // A subclass returning null listens only to reject events, so the task can then only
            // fail.
            if (eventTypeToListen != null)
            {
                EventsManager.AddTypedListener(eventTypeToListen, OnExpectedEventReceived);
            }
            
            for (int i = 0; i < _rejectWhenEvents.Count; i++)
            {
                var eventTypeToReject = _rejectWhenEvents[i];
                EventsManager.AddTypedListener(eventTypeToReject, OnAnyEventReceived);
            }
        }

        public sealed override TaskStatus OnUpdate()
        {
            if (_hasReceivedAnyEvent)
            {
                // Failure covers both an event from the reject list and an expected-type event the
                // subclass rejected.
                return _hasReceivedExpectedEvent ? TaskStatus.Success : TaskStatus.Failure;
            }

            return TaskStatus.Running;
        }

        public sealed override void OnBehaviorComplete()
        {
            // Listeners are also dropped when the whole tree completes, which covers a task that
            // was still waiting.
            RemoveAllListeners();
        }

        private void RemoveAllListeners()
        {
            for (int i = 0; i < _rejectWhenEvents.Count; i++)
            {
                var eventTypeToReject = _rejectWhenEvents[i];
                EventsManager.RemoveTypedListener(eventTypeToReject, OnAnyEventReceived);
            }
            
            var eventTypeToListen = GetGameEventToListen();
            if (eventTypeToListen != null)
            {
                EventsManager.RemoveTypedListener(eventTypeToListen, OnExpectedEventReceived);
            }
        }

        private void OnExpectedEventReceived(IGameEvent gameEvent)
        {
            var eventCondition = IsGameEventExpected(gameEvent);
            // Written even for an ignored event; it only affects the result once a decisive event
            // sets the any-event flag.
            _hasReceivedExpectedEvent = eventCondition == ReactToEventType.AcceptEvent;
            
            if (eventCondition != ReactToEventType.IgnoreEvent)
            {
                OnAnyEventReceived(gameEvent);
            }
        }

        private void OnAnyEventReceived(IGameEvent gameEvent)
        {
            // Unsubscribing on the first decisive event freezes the result, so a later accept
            // cannot turn a failure into success.
            RemoveAllListeners();
            
            _hasReceivedAnyEvent = true;
        }
    }
}
