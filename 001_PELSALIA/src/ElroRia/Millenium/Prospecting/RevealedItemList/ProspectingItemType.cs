/*
 * Prospecting item kinds; Unknown is 0 and is what an unset value holds.
 */
namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    public enum ProspectingItemType
    {
        Unknown = 0x0,
        VeinUnrevealed = 0x1,
        VeinRevealed = 0x2,
        Treasure = 0x3,
    }
}
