namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Marks a class that can be sent and listened to through EventsManager.
	/// </summary>
	public interface IGameEvent
	{
	}
}
