/*
 * Screen that lists the payment system's offers in an EntryList and hides the HUD footer while
 * active. Initialization clears the list parameters, then spawns the title bar and offers list in
 * order. After that, and on every ProductInfosReceivedEvent or OffersUpdatedEvent, UpdateScreen
 * rebuilds the entries and pushes them to the list. Each offer's category is turned into a widget
 * name and matched against AvailableEntries. Matched offers get an entry with parameters built by
 * CreateOfferParameters.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CorePayments;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class HCShopScreen : ScreenWidget<ScreenParameters>
    {
        #region Parameters

        [SerializeField] [SlotConstrainAttribute(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;

        [SerializeField] [SlotConstrainAttribute(typeof(EntryList))]
        protected EntryListSlotContent OffersList;

        [SerializeField] protected List<HCShopOffer> AvailableEntries = new List<HCShopOffer>();

        /// <summary>
        /// With the default "{0}" the widget name is the category itself, e.g. category "Basic"
        /// looks for an entry whose Id is "Basic".
        /// </summary>
        [SerializeField] protected string EntryNameFormat = "{0}";

        #endregion

        protected MillenniumPaymentsSystem PaymentsSystem;

        protected List<Offer> _offers;

        /// <summary>
        /// One event instance is reused, set to false on Activate and true on Deactivate.
        /// </summary>
        protected ChangeHudFooterVisibilityEvent ChangeHudFooterVisibilityEvent = new ChangeHudFooterVisibilityEvent();

        protected override IPromise InitializeData()
        {
            PaymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
            OffersList.Parameters.EntryPrefabs.Clear();
            OffersList.Parameters.EntriesParameters.Clear();


            // Runs the base initialization, then the title bar spawn, then the offers list spawn,
            // each starting after the previous promise resolves.
            return Promise.Sequence(
                () => { return base.InitializeData(); },
                () => { return SpawnContentInLayout(TitleBar, TitleBar.Parameters); },
                () => { return SpawnContentInLayout(OffersList, OffersList.Parameters); }
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Fills the list once the screen and its slots exist.
            UpdateScreen();
        }

        public override void Activate()
        {
            base.Activate();
            EventsManager.SendEvent(ChangeHudFooterVisibilityEvent.Set(false));
        }

        public override void Deactivate()
        {
            base.Deactivate();
            EventsManager.SendEvent(ChangeHudFooterVisibilityEvent.Set(true));
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            // Both events trigger a full rebuild, so entries follow new prices as well as new
            // offers.
            this.Listeners()
                .Add<ProductInfosReceivedEvent>(OnProductInfosReceivedEvent)
                .Add<OffersUpdatedEvent>(OnOffersUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        private void OnProductInfosReceivedEvent(ProductInfosReceivedEvent eventData)
        {
            UpdateScreen();
        }

        private void OnOffersUpdatedEvent(OffersUpdatedEvent eventData)
        {
            UpdateScreen();
        }

        private void UpdateScreen()
        {
            UpdateOffersParameters();
            // Sends the freshly rebuilt parameters to the spawned list widget.
            OffersList.As<EntryList>().
                UpdateData(OffersList.Parameters);
        }

        protected virtual string GetWidgetNamePerCategory(string category)
        {
            return string.Format(EntryNameFormat, category);
        }

        protected virtual void UpdateOffersParameters()
        {
            // True while no offer list has been seen. If Offers is still null, _offers stays null
            // and the next rebuild checks again. ShopLoadedTrackingEvent is therefore sent only on
            // the first rebuild that finds a non-null list.
            var loadShopTrackingEvent = _offers == null;
            _offers = PaymentsSystem.Offers;

            // Rebuilt from scratch on every call. EntryPrefabs and EntriesParameters stay aligned
            // by index because they are added in pairs.
            OffersList.Parameters.EntryPrefabs.Clear();
            OffersList.Parameters.EntriesParameters.Clear();

            if (_offers != null)
            {
                for (int i = 0; i < _offers.Count; i++)
                {
                    Offer offer = _offers[i];

                    string category = PaymentsSystem.GetOfferCategory(offer.WodId);
                    string widgetName = GetWidgetNamePerCategory(category);
                    Widget prefab = null;
                    // Matches case-insensitively by Id; the first matching entry wins.
                    for (int j = 0; j < AvailableEntries.Count; j++)
                    {
                        if (string.Compare(AvailableEntries[j].Id, widgetName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            prefab = AvailableEntries[j];
                            break;
                        }
                    }

                    // An offer without a matching entry gets no row, and Expect.Fail reports its
                    // WodId.
                    if (prefab != null)
                    {
                        OffersList.Parameters.EntryPrefabs.Add(prefab);
                        OffersList.Parameters.EntriesParameters.Add(CreateOfferParameters(offer));
                    }
                    else
                    {
                        Expect.Fail("No prefab found for offer: " + offer.WodId);
                    }
                }

                if (loadShopTrackingEvent)
                {
                    EventsManager.SendEvent(new ShopLoadedTrackingEvent());
                }
            }
        }

        /// <summary>
        /// Static, so subclasses and other code can build the same parameters. It gathers the
        /// package id, price text and highlight list from the payments system. It also passes the
        /// WodId as a string and the basic HC amount as a quantity string.
        /// </summary>
        public static HCShopOfferParameters CreateOfferParameters(Offer offer)
        {
            string packageId
                = Systems.Get<MillenniumPaymentsSystem>()
                    .BuildPaymentPackageId(offer.PackageId);
            string price = Systems.Get<MillenniumPaymentsSystem>()
                .GetPriceAsString(offer);
            List<int> highlightList =
                Systems.Get<MillenniumPaymentsSystem>()
                    .GetOfferHighlight(offer.WodId);

            HCShopOfferParameters p = new HCShopOfferParameters()
                .Set(offer, packageId, offer.WodId.ToString(), price,
                    offer.BasicHCAmount.ToQuantityString(),
                    offer.ContentList,
                    highlightList);
            return p;
        }

        public override void Close()
        {
            // Sends the shop_quit funnel step with an empty string before the base close runs.
            EventsManager.SendEvent(new ShopFunnelTrackingEvent(ShopStep.shop_quit,
                string.Empty));

            base.Close();
        }
    }
}
