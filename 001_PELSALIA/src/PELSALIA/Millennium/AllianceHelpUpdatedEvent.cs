/*
 * Carries no data; Set does nothing but return the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceHelpUpdatedEvent : GameEvent
	{
		public AllianceHelpUpdatedEvent Set()
		{
			return this;
		}
	}
}
