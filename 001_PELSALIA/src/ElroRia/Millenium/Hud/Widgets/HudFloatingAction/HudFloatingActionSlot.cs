/*
 * Twelve slots, six per side, with implicit values from LEFT1 = 0 to RIGHT6 = 11.
 */
namespace ElroRia.Millenium.Hud.Widgets.HudFloatingAction
{
    public enum HudFloatingActionSlot
    {
        LEFT1,
        LEFT2,
        LEFT3,
        LEFT4,
        LEFT5,
        LEFT6,

        RIGHT1,
        RIGHT2,
        RIGHT3,
        RIGHT4,
        RIGHT5,
        RIGHT6
    }
}
