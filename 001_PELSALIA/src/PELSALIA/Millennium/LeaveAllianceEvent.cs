using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id, which Set stores before returning the same instance.
	/// </summary>
	public class LeaveAllianceEvent : GameEvent
	{
		public long AllianceId { get; set; }

		public LeaveAllianceEvent Set(long allianceId)
		{
			AllianceId = allianceId;

			return this;
		}
	}
}
