/*
 * Declares subscription to and dispatch of IGameEvent events, either through a generic type
 * parameter or through a runtime Type, with a matching remove method for each add form.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IEventsDispatcher
    {
        void AddListener<T>(Action<T> listener, UnityEngine.Object context = null) where T : IGameEvent;

        void AddTypedListener(Type eventType, Action<IGameEvent> listener);
        
        void RemoveListener<T>(Action<T> listener) where T : IGameEvent;

        void RemoveTypedListener(Type eventType, Action<IGameEvent> listener);

        /// <summary>
        /// Takes the event as object with its Type passed explicitly, for callers that only know
        /// the type at runtime.
        /// </summary>
        void SendEvent(object e, Type type);

        void SendEvent<T>(T e) where T : IGameEvent;
    }
}
