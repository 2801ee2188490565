/*
 * Combat asset stat kinds, contiguous from 0 to 7; Defense is 0, so it is the default.
 */
namespace ElroRia.Millenium.Units.Metadata
{
    public enum CombatAssetStatisticStatType
    {
        Defense = 0x0,
        Health = 0x1,
        Power = 0x2,
        Speed = 0x3,
        Attack = 0x4,
        MiningSpeed = 0x5,
        ResourceLoadCapacity = 0x6,
        UbLoadCapacity = 0x7,
    }
}
