/*
 * Groups of info box content, such as owner, units, loot and time limits; values are implicit,
 * from zero for Info up to seventeen for PveLicenseProduction.
 */
namespace PELSALIA.Millennium
{
    public enum InfoBoxGroup
    {
        Info,
        Power,
        Kills,
        Owner,
        Alliance,
        Target,
        Units,
        Status,
        Millennium,
        Load,
        Loot,
        MiningEfficiency,
        TimeLimit,
        TimeRemaining,
        Title,
        LockedInfo,
        PveLicenseCount,
        PveLicenseProduction
    }
}
