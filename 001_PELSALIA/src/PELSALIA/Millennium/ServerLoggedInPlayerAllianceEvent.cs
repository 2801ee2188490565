using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id, two history flags and a current rank id, all behind private setters,
	/// so Set is the only way to fill them from outside.
	/// </summary>
	public class ServerLoggedInPlayerAllianceEvent : GameEvent
	{
		public long AllianceId { get; private set; }
		public bool HasCreatedAnyAlliance { get; private set; }
		public bool HasEverBeenInAlliance { get; private set; }
		public int CurrentAllianceRankWodId { get; private set; }

		/// <summary>
		/// The parameters run alliance id, created flag, ever-member flag, rank; the two bools are
		/// easy to swap, so match them by name.
		/// </summary>
		public ServerLoggedInPlayerAllianceEvent Set(long allianceId, bool hasCreatedAnyAlliance, bool hasEverBeenInAlliance, int currentAllianceRankWodId)
		{
			AllianceId = allianceId;
			HasCreatedAnyAlliance = hasCreatedAnyAlliance;
			HasEverBeenInAlliance = hasEverBeenInAlliance;
			CurrentAllianceRankWodId = currentAllianceRankWodId;
			return this;
		}
	}
}
