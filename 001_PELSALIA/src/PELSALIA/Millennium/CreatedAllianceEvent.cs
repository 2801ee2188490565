/*
 * Holds the id of an alliance, which Set stores before returning the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class CreatedAllianceEvent : GameEvent
	{
		public long AllianceId { get; private set; }

		public CreatedAllianceEvent Set(long allianceId)
		{
			AllianceId = allianceId;

			return this;
		}
	}
}
