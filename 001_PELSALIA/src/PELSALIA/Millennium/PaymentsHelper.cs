/*
 * Shows the purchase result dialog when the server reports a bought offer. It finds the offer by
 * WodId in the payments system's current Offers and builds shop-details parameters with title,
 * offer, action bar and highlight items. It then opens the configured dialog asset.
 */
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class PaymentsHelper : MonoBehaviour
    {
        [SerializeField]
        private AssetReference _purchasedOfferDialog = null;
        [SerializeField]
        private DialogActionBarParameters _payoutActionBar = null;
        [SerializeField]
        [NotNull]
        private LocalizationKey _payoutTitle = null;

        /// <summary>
        /// Set by a vault upgrade and shown as an extra entry in the next purchase dialog.
        /// </summary>
        private bool _vaultUpgraded;

        private void Awake()
        {
            this
                .Listeners()
                    .Add<VaultUpgradedEvent>(OnVaultUpgradedEvent)
                    .Add<ServerOfferPurchasedEvent>(OnServerOfferPurchasedEvent);
        }

        void OnVaultUpgradedEvent(VaultUpgradedEvent eventData)
        {
            _vaultUpgraded = true;
        }

        /// <summary>
        /// A purchase id missing from the current Offers only logs a warning, and the vault flag is
        /// kept for a later purchase.
        /// </summary>
        void OnServerOfferPurchasedEvent(ServerOfferPurchasedEvent eventData)
        {
            Offer offer = null;
            var paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
            for (var i = 0; i < paymentsSystem.Offers.Count; i++)
            {
                var offerIterator = paymentsSystem.Offers[i];
                if (eventData.PurchasedOfferWodId == offerIterator.WodId)
                {
                    offer = offerIterator;
                    break;
                }
            }

            if (offer != null)
            {
                var itemsToHighlight = paymentsSystem.GetOfferHighlight(offer.WodId);
                HcShopDetailsDialogParameters shopParams = new HcShopDetailsDialogParameters()
                    .SetShouldShowVaultUpgradedEntry(_vaultUpgraded)
                    .Set(_payoutTitle)
                    .Set(offer)
                    .Set(_payoutActionBar);

                shopParams.HighlightItems = itemsToHighlight;

                // Cleared once used, so one vault upgrade is shown in only one purchase dialog.
                _vaultUpgraded = false;

                EventsManager.SendEvent(new OpenDialog().Set(_purchasedOfferDialog.AssetName, shopParams, false));
            }
            else
            {
                Debug.LogWarningFormat("Couldnt find purchased package on current offers id:{0}",
                    eventData.PurchasedOfferWodId);
            }
        }
    }
}
