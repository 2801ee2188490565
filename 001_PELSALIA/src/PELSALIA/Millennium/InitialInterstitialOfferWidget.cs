/*
 * Full-screen variant of HCShopScreen that shows only the first offer. It sends a game-flow start
 * step and hides the footer during initialization. It looks up entries named after the category
 * plus "FullScreen" and hides the entry title. Close does not call the base close. Instead it
 * shows the footer, sends the end step, then sends debug-tools, interstitial-closed and
 * close-screen events.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Millennium;
using ElroRia.Moonshots;
using ElroRia.Moonshots.Millenium.Payments.Events;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class InitialInterstitialOfferWidget : HCShopScreen
    {
        [SerializeField] private Affix _title;
        [SerializeField] private string _interstitialTrackingStart = "INTERSTITIAL_START";
        [SerializeField] private string _interstitialTrackingEnd = "INTERSTITIAL_END";

        protected override IPromise InitializeData()
        {
            // Hides the footer already during initialization, before Activate does it again
            // through the base class.
            EventsManager.SendEvent(this.ChangeHudFooterVisibilityEvent.Set(false));
            EventsManager.SendEvent(new GameFlowStepEvent(_interstitialTrackingStart));

            return base.InitializeData();
        }

        /// <summary>
        /// Unlike the base, builds at most one entry, from the first offer, and never sends
        /// ShopLoadedTrackingEvent.
        /// </summary>
        protected override void UpdateOffersParameters()
        {
            _offers = PaymentsSystem.Offers;

            OffersList.Parameters.EntryPrefabs.Clear();
            OffersList.Parameters.EntriesParameters.Clear();

            // With no offers the list is left empty.
            if (_offers != null && _offers.Count > 0)
            {
                Offer offer = _offers[0];

                string category = PaymentsSystem.GetOfferCategory(offer.WodId);
                string widgetName = GetWidgetNamePerCategory(category);
                Widget prefab = null;

                for (int j = 0; j < AvailableEntries.Count; j++)
                {
                    if (string.Compare(AvailableEntries[j].Id, widgetName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        prefab = AvailableEntries[j];
                        break;
                    }
                }

                if (prefab != null)
                {
                    OffersList.Parameters.EntryPrefabs.Add(prefab);
                    HCShopOfferParameters parameters = CreateOfferParameters(offer);
                    // The title is turned off only for this screen's single entry.
                    parameters.ShowTitle = false;
                    OffersList.Parameters.EntriesParameters.Add(parameters);
                }
                else
                {
                    Expect.Fail("No prefab found for offer: " + offer.WodId);
                }
            }
        }

        protected override string GetWidgetNamePerCategory(string category)
        {
            // Ignores EntryNameFormat; category "Basic" becomes "BasicFullScreen".
            return string.Format("{0}FullScreen", category);
        }

        #region Actions
        
        /// <summary>
        /// Skips base.Close, so no shop_quit funnel event is sent from here.
        /// </summary>
        public override void Close()
        {
            EventsManager.SendEvent(this.ChangeHudFooterVisibilityEvent.Set(true));
            EventsManager.SendEvent(new GameFlowStepEvent(_interstitialTrackingEnd));
            // The last three events are sent as null values cast to their event types, so no
            // instance is built for them.
            EventsManager.SendEvent((ShowDebugToolsButtonEvent)null);
            EventsManager.SendEvent((OnInterstitialWidgetClosedEvent)null);
            EventsManager.SendEvent((CloseActiveScreen)null);
        }
        #endregion
    }
}
