/*
 * World map asset kinds: player base is 0, mercenary camp is 1.
 */
namespace ElroRia.Millenium.WorldMap.Data
{
    public enum WorldMapAssetType
    {
        PlayerBase = 0x0,
        MercenaryCamp = 0x1,
    }
}
