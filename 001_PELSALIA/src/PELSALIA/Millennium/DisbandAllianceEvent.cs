using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id, which Set stores before returning the same instance.
	/// </summary>
	public class DisbandAllianceEvent : GameEvent
	{
		public long AllianceId { get; set; }

		public DisbandAllianceEvent Set(long allianceId)
		{
			AllianceId = allianceId;

			return this;
		}
	}
}
