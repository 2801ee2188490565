/*
 * Unlock tree kinds; member names mix upper and lower case, and ToString returns each exactly as
 * written.
 */
namespace ElroRia.Millenium.UnlockTree.Data
{
    public enum UnlockTreeStructureType
    {
        HERO_SKILL = 0x0,
        militarytreeresearch = 0x1,
        prospectingtreeresearch = 0x2,
        economytreeresearch = 0x3,
        trapstreeresearch = 0x4,
        craftingresearch = 0x5,
    }
}
