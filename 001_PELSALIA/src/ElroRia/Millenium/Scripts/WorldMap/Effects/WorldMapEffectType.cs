/*
 * World map effect kinds, numbered contiguously from 0 to 4.
 */
namespace ElroRia.Millenium.Scripts.WorldMap.Effects
{
    public enum WorldMapEffectType
    {
        TeleportIndicator = 0,
        TeleportFXEnd = 1,
        PeaceShield = 2,
        BaseSmoke = 3,
        BaseFire = 4
    }
}
