using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance, a rank id and a stat list. The setters are protected, so subclasses can
	/// also write them; Set assigns all three and returns the same instance.
	/// </summary>
	public class ServerCreatedAllianceEvent : GameEvent
	{
		public Alliance Alliance { get; protected set; }
		public int AllianceRankWodId { get; protected set; }
		public List<IValueStat> StatList { get; protected set; }

		public ServerCreatedAllianceEvent Set(Alliance alliance, int allianceRankWodId, List<IValueStat> statList)
		{
			Alliance = alliance;
			AllianceRankWodId = allianceRankWodId;
			StatList = statList;
			return this;
		}
	}
}
