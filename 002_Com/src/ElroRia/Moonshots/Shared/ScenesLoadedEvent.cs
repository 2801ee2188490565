namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Sent when the game's scenes have finished loading.
	/// </summary>
	public class ScenesLoadedEvent : GameEvent
	{
	}
}
