/*
 * Results of ProfileStatsCalculationSystem: per profile stat, up to three modifier summaries with
 * their formatters.
 */
using System.Collections.Generic;
using ElroRia.Millennium.Stats;

namespace PELSALIA.Millennium
{
	
	public class StatDisplayEntry
	{		
		public int StatId;	
		public List<StatDisplayInfo> DisplayInfos;
	}
	
	public class StatDisplayInfo
	{
		public double Value;
		
		public double InitValue;
		
		public IModifierStatFormatter Formatter;
	}
}
