using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id and a list of player ids. Set takes the alliance id first and stores
	/// the list reference as given, without copying it.
	/// </summary>
	public class KickAllianceMemberEvent : GameEvent
	{
		public List<long> PlayerToKickIds { get; set; }
		public long AllianceId { get; set; }

		public KickAllianceMemberEvent Set(long allianceId, List<long> playerToKickIds)
		{
			AllianceId = allianceId;
			PlayerToKickIds = playerToKickIds;
			return this;
		}
	}
}
