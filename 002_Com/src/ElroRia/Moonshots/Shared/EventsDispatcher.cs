using System;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Keeps the listeners by event type and calls them when an event of that type is sent. A
	/// listener added during a send gets the next event, one removed during a send gets no more.
	/// </summary>
	public class EventsDispatcher : IEventsDispatcher
	{
		private class Listener
		{
			public Delegate Callback;
			public Action<object> Invoke;
			public object Context;
			public bool Typed;
			public bool Removed;
		}

		private readonly Dictionary<Type, List<Listener>> _listeners = new Dictionary<Type, List<Listener>>();

		public void AddListener<T>(Action<T> listener, UnityEngine.Object context = null) where T : IGameEvent
		{
			AddListener(listener, (object)context);
		}

		public void AddListener<T>(Action<T> listener, object context) where T : IGameEvent
		{
			Add(typeof(T), new Listener { Callback = listener, Invoke = e => listener((T)e), Context = context });
		}

		public void AddTypedListener(Type eventType, Action<IGameEvent> listener)
		{
			Add(eventType, new Listener { Callback = listener, Invoke = e => listener((IGameEvent)e), Typed = true });
		}

		public void RemoveListener<T>(Action<T> listener) where T : IGameEvent
		{
			Remove(typeof(T), listener, false);
		}

		public void RemoveTypedListener(Type eventType, Action<IGameEvent> listener)
		{
			Remove(eventType, listener, true);
		}

		/// <summary>
		/// Removes every listener that was added with the given context (none for no context).
		/// </summary>
		public void RemoveAll(object context)
		{
			if (context == null)
			{
				return;
			}

			foreach (var list in _listeners.Values)
			{
				for (int i = list.Count - 1; i >= 0; i--)
				{
					if (ReferenceEquals(list[i].Context, context))
					{
						list[i].Removed = true;
						list.RemoveAt(i);
					}
				}
			}
		}

		public void SendEvent(object e, Type type)
		{
			List<Listener> list;
			if (type == null || !_listeners.TryGetValue(type, out list) || list.Count == 0)
			{
				return;
			}

			var current = list.ToArray();
			for (int i = 0; i < current.Length; i++)
			{
				var listener = current[i];
				if (listener.Removed)
				{
					continue;
				}

				// A listener whose context object has been destroyed goes with it.
				var unityContext = listener.Context as UnityEngine.Object;
				if (!ReferenceEquals(unityContext, null) && unityContext == null)
				{
					listener.Removed = true;
					list.Remove(listener);
					continue;
				}

				listener.Invoke(e);
			}
		}

		public void SendEvent<T>(T e) where T : IGameEvent
		{
			// Delivered by the event's own type, so an event returned as its base type by a Set
			// still reaches the listeners of its class.
			SendEvent(e, e != null ? e.GetType() : typeof(T));
		}

		private void Add(Type type, Listener listener)
		{
			List<Listener> list;
			if (!_listeners.TryGetValue(type, out list))
			{
				list = new List<Listener>();
				_listeners.Add(type, list);
			}

			list.Add(listener);
		}

		private void Remove(Type type, Delegate callback, bool typed)
		{
			List<Listener> list;
			if (type == null || !_listeners.TryGetValue(type, out list))
			{
				return;
			}

			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].Typed == typed && Equals(list[i].Callback, callback))
				{
					list[i].Removed = true;
					list.RemoveAt(i);
					return;
				}
			}
		}
	}
}
