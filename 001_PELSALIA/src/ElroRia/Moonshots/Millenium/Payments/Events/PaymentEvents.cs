/*
 * Declares event types with no payload, split over two namespaces. They only signal offer queries,
 * offer updates and interstitial display or closing.
 */
namespace ElroRia.Moonshots.Millenium.Payments.Events
{
    using Shared;
    
    public class OffersAvailableQueryEvent : GameEvent{}
    public class OnInterstitialWidgetDisplayedEvent : GameEvent{} 
    public class OnInterstitialWidgetClosedEvent : GameEvent{} 
}

namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Shared;

    public class OffersUpdatedEvent : GameEvent{} 
    public class ShowShopInterstitialEvent : GameEvent{} 
}
