/*
 * Lets a ScriptableObject asset hold a serialized game event and post it through EventsManager;
 * the base SendEvent does nothing.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;
	using ElroRia.Moonshots;

	public class ScriptableGameEvent : ScriptableObject
	{
		public virtual void SendEvent()
		{
		}
	}


	public class ScriptableGameEventT<T> : ScriptableGameEvent where T : IGameEvent
	{
		[SerializeField]
		protected T GameEvent;

		public sealed override void SendEvent()
		{
			EventsManager.SendEvent(GameEvent);
		}
	}
}
