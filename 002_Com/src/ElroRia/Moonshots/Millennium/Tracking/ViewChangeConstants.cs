/*
 * Tracking event ID constant for the view change event.
 */
namespace ElroRia.Moonshots.Millennium.Tracking
{
    public static class ViewChangeConstants
    {
        public const int EVENT_ID = 114;
    }
}
