using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id with a public setter; Set stores it and returns the same instance.
	/// </summary>
	public class GetAllianceMembersQueryEvent : GameEvent
	{
		public long AllianceId { get; set; }

		public GetAllianceMembersQueryEvent Set(long allianceId)
		{
			AllianceId = allianceId;

			return this;
		}
	}
}
