/*
 * Analytics event for a finished purchase; Set fills all three values and returns the same
 * instance, so it is built and sent in one expression.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.CorePayments
{
    public class PurchaseCompleteEvent : GameEvent
    {
        public float Price { get; private set; }
        public string Currency { get; private set; }
        public string PackageId { get; private set; }

        public PurchaseCompleteEvent Set(float price, string currency, string packageId)
        {
            Price = price;
            Currency = currency;
            PackageId = packageId;

            return this;
        }
    }
}
