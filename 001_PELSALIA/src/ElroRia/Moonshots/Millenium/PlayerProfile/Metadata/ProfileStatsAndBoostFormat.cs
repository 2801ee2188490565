/*
 * Five value formats, with implicit values 0 to 4 in declaration order.
 */
namespace ElroRia.Moonshots.Millenium.PlayerProfile.Metadata
{
    public enum ProfileStatsAndBoostFormat
    {
        Boolean,
        Integer,
        Percent,
        Time,
        TimeIntegerMinutes
    }
}
