using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// An event type with no members of its own, so it carries no payload.
	/// </summary>
	public class ServerDisbandedAllianceEvent : GameEvent
	{
	}
}
