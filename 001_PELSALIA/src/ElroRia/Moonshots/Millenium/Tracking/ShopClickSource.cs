/*
 * Where a shop click came from, numbered implicitly 0 to 5.
 */
namespace ElroRia.Moonshots.Millenium.Tracking
{
    public enum ShopClickSource
    {
        HudHeaderPlayerBase,
        HudHeaderWorldMap,
        ScreenTitle,
        FloatingButton,
        Banner,
        Vault
    }
}
