/*
 * Hero whereabouts; InBase is 0, so an unset status reads as in base.
 */
namespace ElroRia.Millenium
{
    public enum HeroStatus
    {
        InBase = 0x0,
        InMarch = 0x1,
        Captured = 0x2,
    }
}
