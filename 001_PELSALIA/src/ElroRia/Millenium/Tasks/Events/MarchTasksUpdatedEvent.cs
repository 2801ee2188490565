/*
 * Game event type with no payload, named for updates to march tasks.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Tasks.Events
{
	public class MarchTasksUpdatedEvent : GameEvent
	{
	}
}
