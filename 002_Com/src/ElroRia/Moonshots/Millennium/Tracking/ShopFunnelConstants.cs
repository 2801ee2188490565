/*
 * Tracking event ID constant for the shop funnel event.
 */
namespace ElroRia.Moonshots.Millennium.Tracking
{
    public static class ShopFunnelConstants
    {
        public const int EVENT_ID = 1057;
    }
}
