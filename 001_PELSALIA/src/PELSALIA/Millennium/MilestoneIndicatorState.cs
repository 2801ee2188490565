/*
 * Display states of a milestone indicator: completed, next up or coming soon.
 */
namespace PELSALIA.Millennium
{
    public enum MilestoneIndicatorState
    {
        Completed,
        NextUp,
        ComingSoon
    }
}
