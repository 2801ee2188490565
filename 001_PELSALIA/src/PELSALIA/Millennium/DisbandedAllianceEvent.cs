using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds a former alliance id with a public setter; Set stores it and returns the same
	/// instance.
	/// </summary>
	public class DisbandedAllianceEvent : GameEvent
	{
		public long OldAllianceId { get; set; }

		public DisbandedAllianceEvent Set(long oldAllianceId)
		{
			OldAllianceId = oldAllianceId;

			return this;
		}
	}
}
