/*
 * Game event with no data; raising it is the whole signal about cancelling unit revival.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Units.Events
{
	public class UnitsRevivalCancelEvent : GameEvent
	{
		public UnitsRevivalCancelEvent()
		{
		}
	}
}
