/*
 * Event with no data that SpecialChestManager sends to request the special chest list.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class SpecialChestQueryEvent : GameEvent
	{
	}
}
