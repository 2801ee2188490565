using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id, a player id and a rank id.
	/// </summary>
	public class ChangeAllianceMemberRankEvent : GameEvent
	{
		public int RankWodId { get; set; }
		public long PromotedPlayerId { get; set; }
		public long AllianceId { get; set; }

		/// <summary>
		/// The parameters run alliance, player, rank, which is the reverse of the declaration order
		/// above, so pass the arguments by this signature.
		/// </summary>
		public ChangeAllianceMemberRankEvent Set(long allianceId, long promotedPlayerId, int rankWodId)
		{
			AllianceId = allianceId;
			PromotedPlayerId = promotedPlayerId;
			RankWodId = rankWodId;

			return this;
		}
	}
}
