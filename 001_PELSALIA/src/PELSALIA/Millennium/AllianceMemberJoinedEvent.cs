/*
 * An event type with no members of its own, so it carries no payload.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceMemberJoinedEvent : GameEvent
	{
	}
}
