/*
 * Turns lists of Stat messages into the game's stat interfaces. Each Stat becomes either a
 * ValueStat built from the whole message or a QuantityItemWod built from its StatId and
 * CurrentValue, and list order is kept.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millennium.Stats
{
	public static class ProtoStatExtensions
	{
		public static List<IValueStat> ToValueStatList(this List<Stat> statsList)
		{
			List<IValueStat> valueStats = new List<IValueStat>();

			// An empty input list gives an empty result list.
			for (var i = 0; i < statsList.Count; i++)
			{
				valueStats.Add(new ValueStat(statsList[i]));
			}
			return valueStats;
		}

		public static List<IQuantityItemWod> ToQuantityItemStatList(this List<Stat> statsList)
		{
			List<IQuantityItemWod> valueStats = new List<IQuantityItemWod>();
			
			for (var i = 0; i < statsList.Count; i++)
			{
				valueStats.Add(new QuantityItemWod(statsList[i].StatId, statsList[i].CurrentValue));
			}
			return valueStats;
		}
		
	}
}
