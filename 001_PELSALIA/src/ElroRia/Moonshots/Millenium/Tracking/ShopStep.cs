/*
 * Shop funnel steps; member names are lowercase with underscores, and ToString returns them
 * exactly as written.
 */
namespace ElroRia.Moonshots.Millenium.Tracking
{
    public enum ShopStep
    {
        shop_click = 0,
        view_loaded = 1,
        checkout = 2,
        payment_succesful = 3,
        payment_failure = 4,
        inspect_game_package = 5,
        shop_quit = 6,
        loaded_game_package = 7
    }
}
