namespace PELSALIA.Millennium
{
   /// <summary>
   /// Represents the actions that can be done on the target stat.
   /// </summary>
   [System.Serializable]
   public enum ActionOnTargetStat
   {
       /// <summary>
       /// Increase the target stat by the value given based on hero stats
       /// </summary>
       HeroBoostValue,

       /// <summary>
       /// Increase the target stat by the value given based on player stats
       /// </summary>
	   PlayerBoostValue,

	   /// <summary>
	   /// Sum all stats that affect this stat after considering the boosts
	   /// </summary>
	   SumResultStats,

	   /// <summary>
	   /// Sum all stats that affect this stat without considering the boosts
	   /// </summary>
	   SumHistoricalStats,

	   /// <summary>
	   /// Get how much time left the player has their peace shield up.
	   /// </summary>
	   PeaceShieldTime,

	   /// <summary>
	   /// Gets the ratio between the two give stats, but it still gets multiplied by 100
	   /// </summary>
	   HistoricalStatRatio,

	   /// <summary>
	   /// Get how much time is left on a player's timed buffs
	   /// </summary>
	   TimedBuffsTime,

	   /// <summary>
	   /// Sum all stats that give to the alliance 
	   /// </summary>
	   SumAllianceMemberResultStats,

	   /// <summary>
	   /// Gets the sum of plain stats amount and also amounts that don't depend on other stats.
	   /// </summary>
	   SumPlainAndOnTop,

	   /// <summary>
	   /// Gets the sum of boosts that affect to their target in an additive way (amount = amount * (1 + boost%)).
	   /// </summary>
	   AdditiveBoost,

	   /// <summary>
	   /// Gets the sum of boosts that affect to their target in a multiplicative way (amount = amount % (1 + (boost1% + boost2%)).
	   /// </summary>
	   MultiplicativeBoost,
   }
}
