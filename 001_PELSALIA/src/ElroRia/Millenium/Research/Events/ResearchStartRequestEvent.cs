/*
 * Its fields mirror ResearchStartCommand's arguments: characteristic id and instant flag.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Research.Events
{
	public class ResearchStartRequestEvent : GameEvent
	{
		public int CharacteristicId;
		public bool IsInstant;
	}
}
