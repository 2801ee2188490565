/*
 * Opens the shop offer banner screen whenever an interstitial is requested, and once after each
 * login as soon as offers next update.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ShopInterstitialSpawner : MonoBehaviour
    {
        [SerializeField]
        private AssetReference _shopOfferBanner;
        private void Awake()
        {
            this.Listeners().Add<ShowShopInterstitialEvent>(OnShowShopInterstitialEvent).Add<LoginSuccessEvent>(OnLoginSuccessEvent);
        }
        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }
        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            // Adds a one-shot offers listener, which removes itself before spawning, so each login
            // gives one banner.
            this.Listeners().Add<OffersUpdatedEvent>(OnOffersUpdatedEvent);
        }
        private void OnShowShopInterstitialEvent(ShowShopInterstitialEvent eventData)
        {
            SpawnShopInterstitial();
        }
        private void OnOffersUpdatedEvent(OffersUpdatedEvent eventData)
        {
            this.Listeners().Remove<OffersUpdatedEvent>(OnOffersUpdatedEvent);
            SpawnShopInterstitial();
        }

        private void SpawnShopInterstitial()
        {
            // The -1 value is passed as-is to OpenScreen.Set, and each call opens a new screen.
            EventsManager.SendEvent(new OpenScreen().Set(_shopOfferBanner.AssetName, new ScreenParameters(), -1));
        }
    }
}
