using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance, a rank id and a stat list. The setters are protected, so subclasses can
	/// write them as well as Set, which assigns all three and returns the same instance.
	/// </summary>
	public class ServerAllianceApplicationWasAccepted : GameEvent
	{
		public Alliance Alliance { get; protected set; }
		public int AllianceRankWodId { get; protected set; }
		public List<IValueStat> StatList { get; protected set; }

		public ServerAllianceApplicationWasAccepted Set(Alliance alliance, int allianceRankWodId, List<IValueStat> statList)
		{
			Alliance = alliance;
			AllianceRankWodId = allianceRankWodId;
			StatList = statList;
			return this;
		}
	}
}
