/*
 * Forwards every call to one static EventsDispatcher, so all senders and listeners share a single
 * registry keyed by event type. A listener gets only events of exactly its type: SendEvent<T>(e)
 * dispatches on e's runtime class, the (object, Type) overload on the type given.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// The game's event bus: one EventsDispatcher reached from everywhere.
	/// </summary>
	public static class EventsManager
	{
		private static readonly EventsDispatcher Dispatcher = new EventsDispatcher();

		/// <summary>
		/// With a context, the listener lives as long as that object: once it is destroyed, the
		/// next send of this event type drops it instead of calling it.
		/// </summary>
		public static void AddListener<T>(Action<T> listener, UnityEngine.Object context = null) where T : IGameEvent
		{
			Dispatcher.AddListener(listener, context);
		}

		public static void AddTypedListener(Type eventType, Action<IGameEvent> listener)
		{
			Dispatcher.AddTypedListener(eventType, listener);
		}

		public static void RemoveListener<T>(Action<T> listener) where T : IGameEvent
		{
			Dispatcher.RemoveListener(listener);
		}

		public static void RemoveTypedListener(Type eventType, Action<IGameEvent> listener)
		{
			Dispatcher.RemoveTypedListener(eventType, listener);
		}

		/// <summary>
		/// Removes every listener added through the given owner's Listeners().
		/// </summary>
		public static void RemoveAll(EventListeners listeners)
		{
			listeners.RemoveAll();
		}

		public static void SendEvent(object e, Type type)
		{
			Dispatcher.SendEvent(e, type);
		}

		public static void SendEvent<T>(T e) where T : IGameEvent
		{
			Dispatcher.SendEvent(e);
		}

		public static void SendEvent<T>() where T : IGameEvent, new()
		{
			Dispatcher.SendEvent(default(T));
		}

		internal static void AddListener<T>(Action<T> listener, object owner) where T : IGameEvent
		{
			Dispatcher.AddListener(listener, owner);
		}

		/// <summary>
		/// Matches owners by reference; a null owner removes nothing.
		/// </summary>
		internal static void RemoveAll(object owner)
		{
			Dispatcher.RemoveAll(owner);
		}
	}
}
