/*
 * Data-free event sent once product infos are cached.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.CorePayments
{
    public class ProductInfosReceivedEvent : GameEvent
    {
    }
}
