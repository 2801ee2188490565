namespace ElroRia.Moonshots.CoreTracking
{
	using System;
	using System.Collections.Generic;
	using ElroRia.Moonshots.Shared;

	/// <summary>
	/// Keeps the names of the last game events sent, oldest first, so that a crash report can tell
	/// what led up to it.
	/// </summary>
	public class MillenniumEventsSystem : MoonshotsMonoBehaviour, ISystem
	{
		private const int MAX_EVENTS = 20;

		private readonly Queue<string> _lastEvents = new Queue<string>();

		private readonly List<Type> _eventTypes = new List<Type>();

		public void AwakeSystem()
		{
			// Every concrete game event type of the game's assembly is listened to.
			foreach (var type in typeof(MillenniumEventsSystem).Assembly.GetTypes())
			{
				if (typeof(IGameEvent).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters)
				{
					_eventTypes.Add(type);
					EventsManager.AddTypedListener(type, OnGameEvent);
				}
			}
		}

		public void PostAwakeSystem()
		{
		}

		private void OnGameEvent(IGameEvent gameEvent)
		{
			if (_lastEvents.Count == MAX_EVENTS)
			{
				_lastEvents.Dequeue();
			}
			_lastEvents.Enqueue(gameEvent == null ? "null" : gameEvent.GetType().Name);
		}

		public string GetLastEventsString()
		{
			return string.Join(",", _lastEvents);
		}

		private void OnDestroy()
		{
			foreach (var type in _eventTypes)
			{
				EventsManager.RemoveTypedListener(type, OnGameEvent);
			}
		}
	}
}
