/*
 * Event type with no fields; only its type is signalled.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Research.Events
{
	public class ResearchUpdatedEvent : GameEvent
	{
	}
}
