using System;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// The listeners of one owner, as given by owner.Listeners(): added ones can be removed one by
	/// one or all together.
	/// </summary>
	public class EventListeners
	{
		private readonly object _owner;

		public EventListeners(object owner)
		{
			_owner = owner;
		}

		public EventListeners Add<T>(Action<T> listener) where T : IGameEvent
		{
			EventsManager.AddListener(listener, _owner);
			return this;
		}

		public EventListeners Remove<T>(Action<T> listener) where T : IGameEvent
		{
			EventsManager.RemoveListener(listener);
			return this;
		}

		public EventListeners RemoveAll()
		{
			EventsManager.RemoveAll(_owner);
			return this;
		}
	}
}
