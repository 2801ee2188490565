/*
 * Floating icon action kinds from 0 to 8; None is 0, so an unset value means no action.
 */
namespace ElroRia.Moonshots.Millenium.Buildings.City.FloatingIcons
{
    public enum FloatingActionType
    {
        None = 0,
        Locked = 1,
        VaultUpgraded = 2,
        VaultIdle = 3,
        VaultCollect = 4,
        HelpRequest = 5,
        Research = 6,
        Manufacture = 7,
        Healing = 8,
    }
}
