/*
 * Enumerates the game moments, each named After..., used as Eva display triggers.
 */
namespace PELSALIA.Millennium.Guidance
{
    public enum DisplayEvaTrigger
    {
        AfterStart,
        AfterOpenScreen,
        AfterConstructionOrUpgrade,
        AfterReturnToBase,
        AfterEnterMap,
        AfterHighlightTarget
    }
}
