namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Base of the events sent through EventsManager. Subclasses carry their data and set it with
	/// their own Set(...), which returns the event.
	/// </summary>
	public class GameEvent : IGameEvent
	{
		public void SendEvent()
		{
			EventsManager.SendEvent(this);
		}
	}
}
