/*
 * Five hint kinds; UNKNOWN comes first, so it is the type's default value.
 */
namespace ElroRia.Millenium.WorldMap.Prospecting
{
    public enum ProspectingHintType
    {
        UNKNOWN,
        VEIN_SCANNED,
        VEIN_UNOCCUPIED,
        VEIN_OCCUPIED,
        TREASURE,
    }
}
