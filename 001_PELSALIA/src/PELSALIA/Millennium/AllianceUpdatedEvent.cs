using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Internal to its assembly and without members, so it carries no payload.
	/// </summary>
	internal class AllianceUpdatedEvent : GameEvent
	{
	}
}
