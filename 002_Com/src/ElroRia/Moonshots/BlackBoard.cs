namespace ElroRia.Moonshots
{
	/// <summary>
	/// The data the states of one state machine share (IState.sharedData).
	/// </summary>
	public class BlackBoard
	{
	}
}
