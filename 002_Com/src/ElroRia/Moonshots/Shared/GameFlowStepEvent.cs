namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Marks a step of the game's start-up and login flow, by name (e.g. "LOGIN_START").
	/// </summary>
	public class GameFlowStepEvent : GameEvent
	{
		public GameFlowStepEvent(string step)
		{
			Step = step;
		}

		public string Step { get; private set; }
	}
}
