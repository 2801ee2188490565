namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Opens the debug tools panel.
	/// </summary>
	public class OpenDebugTools : GameEvent
	{
	}
}
