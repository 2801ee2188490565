/*
 * Shows a promotional banner for the first offer from MillenniumPaymentsSystem, with a buy button
 * and an expanding button that opens the shop. InitializeData wires the slot actions and the
 * sprite. OnInitialized and every OffersUpdatedEvent call UpdateWidget, which re-caches the offer
 * and refreshes the price and sprite. The buy handler then purchases whatever offer is cached.
 */
using Com.Elroria.Millennium.Protobuf.Payment;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Tracking;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Banners
{
    public class Banner : Widget<BannerParameters>
    {
        [SerializeField]
        protected ImageSlotContentBehaviour Image;
        [SerializeField]
        protected DefaultButtonSlotContentBehaviour Button;
        [SerializeField]
        protected ExpandingButtonSlotContentBehaviour ExpandingButton;

        [SerializeField]
        protected AssetReference HcShopScreen;
        
        /// <summary>
        /// Set by UpdateWidget. It is null when there is no offer, and in that case the button text
        /// and image keep their previous content.
        /// </summary>
        private Offer _myOffer;

        protected override IPromise InitializeData()
        {
            Image.SlotParameters.Sprite = Model.Sprite;
            Button.SlotParameters.Action = OnBuyButtonClicked;
            ExpandingButton.SlotParameters.Action = OnButtonClicked;
            return Promise.Resolved();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<OffersUpdatedEvent>(OnOffersUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll clears every listener registered through this.Listeners(), not only the
            // OffersUpdatedEvent one.
            this.Listeners().RemoveAll();
        }

        public override void OnInitialized() 
        {
            base.OnInitialized();
            UpdateWidget();
        }
        
        private void UpdateWidget()
        {
            _myOffer = Systems.Get<MillenniumPaymentsSystem>().GetFirstOffer();

            if (_myOffer != null)
            {
                Button.As<DefaultButtonWidget>().SetText(Systems.Get<MillenniumPaymentsSystem>().GetPriceAsString(_myOffer));
                
                string spriteId = Systems.Get<MillenniumPaymentsSystem>().GetBannerWideSpriteId(_myOffer);
                // A null or empty sprite id leaves the image showing the sprite set from
                // Model.Sprite.
                if (!string.IsNullOrEmpty(spriteId))
                {
                    Image.As<ImageWidget>().SetSprite(spriteId);
                }
            }
        }
        
        private void OnBuyButtonClicked()
        {
            // Buys whatever offer was cached at the last update; with no offer there is nothing to buy.
            Offer offer = _myOffer;
            if (offer != null)
                Systems.Get<MillenniumPaymentsSystem>().BuyOffer(offer);
        }
        
        private void OnButtonClicked()
        {
            // Sends the click source for tracking first, then asks for the shop screen by the
            // asset name of the serialized reference.
            EventsManager.SendEvent(new ShopClickTrackingEvent(ShopClickSource.Banner));
            EventsManager.SendEvent(new OpenScreen().Set(HcShopScreen.AssetName));
        }
        
        private void OnOffersUpdatedEvent(OffersUpdatedEvent eventData)
        {
            UpdateWidget();
        }
    }
}
