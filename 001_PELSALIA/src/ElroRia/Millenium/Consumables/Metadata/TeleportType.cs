/*
 * Teleport kinds, with None as 0 for the unset default.
 */
namespace ElroRia.Millenium.Consumables.Metadata
{
    public enum TeleportType
    {
        None = 0x0,
        ExpertTeleport = 0x1,
        NoviceTeleport = 0x2,
        RandomTeleport = 0x3,
    }
}
