/*
 * Numbers local notification kinds contiguously from 0 to 13, with BUILDING as 0. An unset value
 * therefore means BUILDING, and a fourteen-slot array indexed by value covers every kind.
 */
namespace ElroRia.Moonshots.Millenium.Notifications
{
    public enum LocalNotificationType
    {
        BUILDING = 0x0,
        UNITS = 0x1,
        TRAPS = 0x2,
        HOSPITAL = 0x3,
        RESEARCH = 0x4,
        DAILYMISSION = 0x5,
        ALLIANCEMISSION = 0x6,
        ALLIANCEMISSIONREFRESH = 0x7,
        DAILYMISSIONREFRESH = 0x8,
        BASICPROBES_FULL = 0x9,
        SPECIAL_CHEST = 0xA,
        CRAFTING = 0xB,
        VAULT = 0xC,
        EVENTS = 0xD
    }
}
