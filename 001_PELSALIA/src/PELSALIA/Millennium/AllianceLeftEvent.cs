/*
 * Holds one former alliance id, which Set stores before returning the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceLeftEvent : GameEvent
	{
		public long OldAllianceId { get; set; }

		public AllianceLeftEvent Set(long oldAllianceId)
		{
			OldAllianceId = oldAllianceId;

			return this;
		}
	}
}
