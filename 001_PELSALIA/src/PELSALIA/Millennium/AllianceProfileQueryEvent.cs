/*
 * Holds an alliance id, which Set stores before returning the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AllianceProfileQueryEvent : GameEvent
	{
		public long AllianceId { get; set; }

		public AllianceProfileQueryEvent Set(long allianceId)
		{
			AllianceId = allianceId;

			return this;
		}
	}
}
