/*
 * Shows a HUD icon for the current payment offers: a label with the time left, a button that opens
 * the shop, and an icon widget loaded for the first offer. While listeners are active, an update
 * handler calls UpdateTimer about once a second. UpdateTimer switches the label between the
 * remaining time and a secondary text. An OffersUpdatedEvent discards the current icon and loads a
 * new one through AssetProvider. A request counter, bumped on every discard, lets late
 * asynchronous loads notice they are stale and dispose themselves.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Millenium.Payments.Widgets;
using ElroRia.Moonshots;
using ElroRia.Moonshots.Millenium;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Payments.Widgets
{
    public class OfferHudIcon : Widget<WidgetParameters>
    {
        /// <summary>
        /// Interval passed to the update handler, so the label is re-evaluated about once per
        /// second.
        /// </summary>
        private const float SECONDS_TO_UPDATE_TIMER = 1.0f;

        #region Exposed Fields

        [SerializeField] protected LabelSlotContentBehaviour Timer;
        [SerializeField] protected ExpandingButtonSlotContentBehaviour Button;
        [SerializeField] protected AssetReference HCShopScreen;

        /// <summary>
        /// Secondary text that alternates with the remaining time on the label.
        /// </summary>
        [NotNull] [SerializeField] protected LocalizationKey OfferSecondaryTextKey;

        #endregion //Exposed Fields   

        /// <summary>
        /// Icon widget currently shown for the first offer, or null while none is loaded.
        /// </summary>
        private Widget _offerIconWidget;
        /// <summary>
        /// Generation counter incremented by DisposeIconOffer; a pending load whose captured value
        /// no longer matches is discarded.
        /// </summary>
        private int _offerIconRequest;
        /// <summary>
        /// Parent for the loaded icon; starts as this widget's transform and moves to the first
        /// layout slot in OnInitialized.
        /// </summary>
        private Transform _offerIconWidgetParent;
        private UpdateHandler _updateHandler;

        private PELSALIA.Millennium.MillenniumPaymentsSystem _paymentsSystem;

        /// <summary>
        /// Last text written to the label, so unchanged text is not set again.
        /// </summary>
        private string _lastRemainingTime;

        /// <summary>
        /// Asset name of the icon widget for the first offer; null when there are no offers.
        /// </summary>
        protected string OfferCharacteristicNameId;

        protected override void Awake()
        {
            base.Awake();

            _offerIconWidgetParent = transform;

            _paymentsSystem = Systems.Get<PELSALIA.Millennium.MillenniumPaymentsSystem>();
            // The handler only ticks between AddListeners and RemoveListeners, which start and
            // stop it.
            _updateHandler = this.CreateUpdateHandler(UpdateTimer, SECONDS_TO_UPDATE_TIMER);
        }

        protected override IPromise InitializeData()
        {
            // Sets the initial label text directly, so it is filled before the first timer tick.
            Timer.LabelParameters.Text = GetRemainingTime();
            Button.SlotParameters.Action = OnButtonAction;

            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners().Add<PELSALIA.Millennium.OffersUpdatedEvent>(OnOffersUpdatedEvent);

            _updateHandler.StartUpdate(0);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners().RemoveAll();
            _updateHandler.StopUpdate();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Without layout slots, the icon stays parented to the widget's own transform as set
            // in Awake.
            if (_layoutInstance != null && _layoutInstance.Slots != null && _layoutInstance.Slots.Length > 0)
            {
                _offerIconWidgetParent = _layoutInstance.Slots[0].transform;
            }

            UpdateOfferPrefab();
        }

        private void OnButtonAction()
        {
            EventsManager.SendEvent(new PELSALIA.Millennium.ShopClickTrackingEvent(ShopClickSource.FloatingButton));

            // Opens the screen named by the HCShopScreen asset, after the click has been tracked.
            EventsManager.SendEvent(new OpenScreenWithTabs().Set(HCShopScreen.AssetName));
        }

        private void UpdateTimer()
        {
            int remainingTimeInSeconds = _paymentsSystem.GetRemainingOffersTimeInSeconds();
            string textToShow = OfferSecondaryTextKey.Text();

            // Alternates every 10 seconds inside each minute of the overall remaining time. For
            // example, 125 s gives 125 % 60 = 5, then 5 / 10 = 0, then 0 % 2 = 0, so the time is
            // shown. 75 s gives 15, then 1, then 1, so the secondary text is shown.
            if ((remainingTimeInSeconds % 60 / 10 % 2) == 0)
            {
                textToShow = GetRemainingTime();
            }

            // Skips SetText when the text has not changed since the last tick.
            if (_lastRemainingTime != textToShow)
            {
                Timer.As<LabelWidget>().
                    SetText(textToShow);
            }

            _lastRemainingTime = textToShow;
        }

        private string GetRemainingTime()
        {
            // Uses the first offer's own remaining time when one exists, else the overall offers
            // time.
            return FirstOfferExists() ? _paymentsSystem.GetRemainingOfferTime(GetFirstOffer().WodId) : _paymentsSystem.GetRemainingOffersTime();
        }

        private void OnOffersUpdatedEvent(PELSALIA.Millennium.OffersUpdatedEvent eventData)
        {
            UpdateOfferPrefab();
        }

        private void UpdateOfferPrefab()
        {
            // Invalidates any pending load and removes the old icon before choosing a new one.
            DisposeIconOffer();

            if (_paymentsSystem.Offers != null && _paymentsSystem.Offers.Count > 0)
            {
                OfferCharacteristicNameId = _paymentsSystem.GetOfferCharaNameId(GetFirstOffer());
            }
            else
            {
                // Cleared when no offers exist, so no icon is loaded.
                OfferCharacteristicNameId = null;
            }

            if (!string.IsNullOrEmpty(OfferCharacteristicNameId))
            {
                // Captures the current generation. If DisposeIconOffer runs before the load
                // completes, the counters differ and the loaded instance is disposed instead of
                // kept.
                int request = _offerIconRequest;
                AssetProvider.GetWidget(OfferCharacteristicNameId, null, _offerIconWidgetParent).Then(instance =>
                {
                    if (request != _offerIconRequest)
                    {
                        if (instance != null)
                        {
                            instance.Dispose();
                        }
                        return;
                    }
                    _offerIconWidget = instance;
                });
            }
        }

        private bool FirstOfferExists()
        {
            return _paymentsSystem.Offers != null && _paymentsSystem.Offers.Count > 0;
        }

        private Offer GetFirstOffer()
        {
            // Returns null when there are no offers. Callers check the offer count first before
            // reading members.
            if (FirstOfferExists())
            {
                return _paymentsSystem.Offers[0];
            }

            return null;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Also bumps the request counter, so loads still in flight after disposal discard
            // their result.
            DisposeIconOffer();
        }

        private void DisposeIconOffer()
        {
            _offerIconRequest++;
            if (_offerIconWidget != null)
            {
                _offerIconWidget.Dispose();
                _offerIconWidget = null;
            }
        }
    }
}
