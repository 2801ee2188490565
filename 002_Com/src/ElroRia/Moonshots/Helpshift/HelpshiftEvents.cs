/*
 * Declares two empty events that ask the Helpshift system to open support screens.
 */
namespace ElroRia.Moonshots.Helpshift
{
	using ElroRia.Moonshots.Shared;

	public class ShowContactUsEvent : GameEvent
	{
		public ShowContactUsEvent()
		{
		}
	}

	public class ShowConversationEvent : GameEvent
	{
		public ShowConversationEvent()
		{
		}
	}
}
