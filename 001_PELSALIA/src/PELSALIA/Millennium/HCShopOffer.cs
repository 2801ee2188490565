/*
 * Base widget for one hard-currency offer tile in the shop, showing the amount label and a buy
 * button whose action buys the offer through MillenniumPaymentsSystem. After initialization it
 * checks every 0.2 seconds whether the tile's screen centre lies inside its parent canvas. On each
 * change from hidden to shown it sends a loaded_game_package shop funnel tracking event.
 * OnDataChanged rebuilds the label and button parameters and pushes them to the already spawned
 * widgets, and Dispose stops the polling.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class HCShopOffer : Widget<HCShopOfferParameters>
    {
        private const float SECONDS_TO_UPDATE_TIMER = 0.2f;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Amount = default;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent BuyButton = default;

        private RectTransform _myRectTransform = default;

        private UpdateHandler _visibilityUpdateHandler = default;

        private bool _visible = false;
        private Canvas _parentCanvas = default;

        protected override void Awake()
        {
            base.Awake();
            _myRectTransform = GetComponent<RectTransform>();
            // The handler is created here, started in OnInitialized and stopped in Dispose.
            _visibilityUpdateHandler = this.CreateUpdateHandler(UpdateVisibility, SECONDS_TO_UPDATE_TIMER);
        }

        protected override IPromise InitializeData()
        {
            // The canvas is looked up once per initialization; if none is found, UpdateVisibility
            // treats the tile as not visible.
            _parentCanvas = _myRectTransform.GetComponentInParent<Canvas>();

            Amount.Parameters.Text = Model.HCAmount;

            UpdateBuyButtonParameters();

            return Promise.Sequence
                (
                    () => SpawnContentInLayout(Amount, Amount.Parameters),
                    () => SpawnContentInLayout(BuyButton, BuyButton.Parameters)
                );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            _visibilityUpdateHandler.StartUpdate(0f);
        }

        protected override IPromise OnDataChanged()
        {
            Amount.Parameters.Text = Model.HCAmount;
            Amount.As<LabelWidget>().UpdateData(Amount.Parameters);

            UpdateBuyButtonParameters();
            BuyButton.As<DefaultButtonWidget>().ApplyParameters(BuyButton.Parameters);

            return base.OnDataChanged();
        }

        private void UpdateBuyButtonParameters()
        {
            Com.Elroria.Millennium.Protobuf.Payment.Offer currentOffer = Model.Offer;
            BuyButton.Parameters.LocId = null;
            BuyButton.Parameters.LocalizedText = Model.Price;
            // The offer is captured when the parameters are built, so the button buys the offer
            // that was current at the last UpdateBuyButtonParameters call rather than reading
            // Model.Offer at click time.
            BuyButton.Parameters.Action = () =>
            {
                MillenniumPaymentsSystem paymentsSystems = Systems.Get<MillenniumPaymentsSystem>();
                paymentsSystems.BuyOffer(currentOffer);
            };
        }

        public override void Dispose()
        {
            // Resetting the flag makes a later visible check count as a new appearance.
            _visible = false;
            _visibilityUpdateHandler.StopUpdate();
            base.Dispose();
        }

        private void OnBecameVisible()
        {
            MillenniumPaymentsSystem paymentsSystems = Systems.Get<MillenniumPaymentsSystem>();
            string packageTrackingName = paymentsSystems.GetOfferTrackingName(Model.Offer);
            EventsManager.SendEvent<ShopFunnelTrackingEvent>(new ShopFunnelTrackingEvent(
                ElroRia.Moonshots.Millenium.Tracking.ShopStep.loaded_game_package,
                $"#{packageTrackingName}"));
        }

        private void OnBecameInvisible()
        {
        }

        private void UpdateVisibility()
        {
            // Only the centre of the tile's screen rect is tested: a tile partly scrolled out
            // still counts as visible while its centre stays inside the canvas pixel rect.
            bool visible = _parentCanvas != null
                ? _parentCanvas.pixelRect.Contains(RectTransformExtensions.ScreenRect(_myRectTransform).center)
                : false;

            // Events fire only on transitions, so a tile that stays visible sends one tracking
            // event, not one every 0.2 seconds.
            if (_visible != visible)
            {
                _visible = visible;

                if (_visible)
                {
                    OnBecameVisible();
                }
                else
                {
                    OnBecameInvisible();
                }
            }
        }
    }
}
