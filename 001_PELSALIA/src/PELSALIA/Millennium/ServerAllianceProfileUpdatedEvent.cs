using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Bundles an alliance, its profile stats and its might leaderboard entries behind private
	/// setters. Set assigns all three references as given, with no copying or checks, and returns
	/// the same instance for chaining.
	/// </summary>
	public class ServerAllianceProfileUpdatedEvent : GameEvent
	{
		public Alliance Alliance { get; private set; }
		public List<IValueStat> ProfileStats { get; private set; }
		public List<AllianceMightRanking> MightLeaderboardEntries { get; private set; }

		public ServerAllianceProfileUpdatedEvent Set(Alliance alliance, List<IValueStat> profileStats, List<AllianceMightRanking> mightLeaderboardEntries)
		{
			Alliance = alliance;
			ProfileStats = profileStats;
			MightLeaderboardEntries = mightLeaderboardEntries;

			return this;
		}
	}
}
