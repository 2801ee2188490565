/*
 * Special chest animation events marking the intro end, 0, and the outro end, 1.
 */
namespace ElroRia.Millenium.WorldMap.Prospecting
{
    public enum SpecialChestAnimationEventEnum
    {
        IntroEnd = 0x0,
        OutroEnd = 0x1,
    }
}
