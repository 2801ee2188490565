/*
 * Data-free event sent just before a purchase request reaches the payment service.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.CorePayments
{
    public class StartBuyPackageEvent : GameEvent
    {
    }
}
