/*
 * World map attribution kinds from 0 to 6; Unknown is 0, the default.
 */
namespace ElroRia.Millenium.WorldMap
{
    public enum Attribution
    {
        Unknown = 0x0,
        Own = 0x1,
        Ally = 0x2,
        Enemy = 0x3,
        Outlander = 0x4,
        Mercenary = 0x5,
        Vein = 0x6,
    }
}
