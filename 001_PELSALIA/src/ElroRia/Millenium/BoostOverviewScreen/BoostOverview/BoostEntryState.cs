/*
 * Boost entry states; with no explicit values, INACTIVE is 0, the default.
 */
namespace ElroRia.Millenium.BoostOverviewScreen.BoostOverview
{
    public enum BoostEntryState
    {
        INACTIVE,
        ACTIVE,
        NONAPPLICABLE
    }

}
