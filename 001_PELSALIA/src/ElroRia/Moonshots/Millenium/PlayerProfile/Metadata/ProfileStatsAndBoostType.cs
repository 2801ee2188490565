/*
 * Four categories: player stat, player boost, hero boost, and alliance stat.
 */
namespace ElroRia.Moonshots.Millenium.PlayerProfile.Metadata
{
    public enum ProfileStatsAndBoostType
    {
        PlayerStat,
        PlayerBoost,
        HeroBoost,
        AllianceStat,
    }
}
