/*
 * Carries the PurchasedOfferWodId of a bought offer. Set stores it and returns the event for
 * chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ServerOfferPurchasedEvent : GameEvent
    {
        public int PurchasedOfferWodId { get; private set; }
        
        public ServerOfferPurchasedEvent Set(int purchasedOfferWodId)
        {
            PurchasedOfferWodId = purchasedOfferWodId;
            return this;
        }
    }
}
