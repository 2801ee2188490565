/*
 * World map object kinds with explicit values; Unknown is -1, so a default zero value means
 * FreeTile, not Unknown.
 */
namespace PELSALIA.Millennium
{
    public enum WorldMapObjectType
    {
        Unknown = -1,
        FreeTile = 0,
        Obstacle = 1,
        Spaceport = 2,
        UnstableTerrain = 3,
        EminentDomain = 4,
        PlayerBase = 5,
        MercenaryBase = 6,
        Encampment = 7,
        RevealedVein = 8,
        MercenaryBaseVein = 9,
    }
}
