/*
 * Target stat kinds with explicit values 0 to 7, so each integer maps to its member regardless of
 * declaration order.
 */
namespace ElroRia.Moonshots.Millenium.PlayerProfile.Metadata
{
    public enum ProfileStatsAndBoostTargetStatType
    {
        HeroBoostValue           = 0,
        PlayerBoostValue         = 1,
        SumResultStats           = 2,
        SumHistoricalStats       = 3,
        PeaceShieldTime          = 4,
        HistoricalStatRatio      = 5,
        TimedBuffsTime           = 6,
        SumAllianceMemberResultStats = 7
    }
}
