/*
 * Runs the top HUD bar. It fills the hero, VIP, might, hard-currency, resource and offer slots,
 * wires their button actions, and shows the bar only while the game is in the player base. The
 * canvas is fetched in Awake, so it is ready before InitializeData registers the state and
 * show/hide listeners and spawns the slots. Show and hide requests drive the same animation
 * pattern the footer uses.
 */
using PELSALIA.Millennium;
using PELSALIA.MoonshotsShared;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Hero.UI.Widgets;
using ElroRia.Millenium.Payments.Widgets;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.UI.Widgets.Buttons;
using ElroRia.Millenium.UI.Widgets.Buttons.Customization;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
    public class HudHeader : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(HeroHeaderButton))]
        protected SlotContent Hero;
        [SerializeField]
        [SlotConstrain(typeof(TopHudButtonWidget))]
        protected TopHudButtonSlotContent Vip;
        [SerializeField]
        [SlotConstrain(typeof(TopHudStatButtonWidget))]
        protected TopHudStatButtonSlotContent MightBtn;
        [SerializeField]
        [SlotConstrain(typeof(TopHudButtonWidget))]
        protected TopHudButtonSlotContent HardCurrency;
        [SerializeField]
        [SlotConstrain(typeof(HudHeaderResources))]
        protected SlotContent Resources;
        [SerializeField]
        [SlotConstrain(typeof(OfferHudIcon))]
        protected SlotContent OfferIcon;
        [SerializeField]
        protected AssetReference EventsScreenAsset;
        [SerializeField]
        protected AssetReference HCShopScreen;

        /// <summary>
        /// Taken from this GameObject in Awake instead of serialized; the state handler toggles it.
        /// </summary>
        private Canvas _canvas;

        [SerializeField]
        private PlayableMoonshots _showAnimation;

        protected override void Awake()
        {
            base.Awake();
            _canvas = GetComponent<Canvas>();
        }

        protected override IPromise InitializeData()
        {
            // Listeners are registered here in InitializeData rather than in AddListeners, so they
            // exist only once data initialization has begun.
            this.Listeners().Add<GameStateChangedEvent>(OnChangeGameStateEvent)
                .Add<ShowHudEvent>(OnShowHudEvent)
                .Add<HideHudEvent>(OnHideHudEvent);

            return SpawnWidgets();
        }

        private void OnShowHudEvent(ShowHudEvent eventData)
        {
            if (eventData.Animate)
            {
                _showAnimation.Play(eventData.OnComplete);
            }
            else
            {
                // Started backwards, the animation stands at its shown end; it is stopped there at
                // once and turned forward, so an instant hide rewinds it to the hidden start.
                _showAnimation.PlayBackward().Stop().Forward();
                eventData.OnComplete();
            }
        }

        private void OnHideHudEvent(HideHudEvent eventData)
        {
            if (eventData.Animate)
            {
                _showAnimation.PlayBackward(eventData.OnComplete);
            }
            else
            {
                _showAnimation.Rewind();
                eventData.OnComplete();
            }
        }

        private IPromise SpawnWidgets()
        {
            // Slot parameters are filled from the stats system before spawning, so each button
            // shows its own stat or resource model.
            MightBtn.Parameters.StatPosessedId = Systems.Get<MillenniumStatsSystem>().StatsHelper.TotalMightStatId;
            HardCurrency.Parameters.ResourceModel = Systems.Get<MillenniumStatsSystem>().HardCurrency;

            Vip.Parameters.ResourceModel = Systems.Get<MillenniumStatsSystem>().Vip;
            Vip.Parameters.Action = VipButtonPressed;
            MightBtn.Parameters.Action = MightButtonPressed;
            HardCurrency.Parameters.Action = HardCurrencyButtonPressed;

            // All six slots spawn together; the hero button gets a freshly built parameter object,
            // while the other slots use their serialized parameters.
            return Promise.All(
                SpawnContentInLayout(Hero, new HeroHeaderButtonParameters()
                {
                    Action = HeroButtonPressed
                }),
                SpawnContentInLayout(Vip, Vip.Parameters),
                SpawnContentInLayout(MightBtn, MightBtn.Parameters),
                SpawnContentInLayout(HardCurrency, HardCurrency.Parameters),
                SpawnContentInLayout(Resources),
                SpawnContentInLayout(OfferIcon)
            );
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // Example: switching to WORLD_MAP or PROSPECTING hides the header, and returning to
            // PLAYER_BASE shows it again.
            _canvas.enabled = eventData.ActiveGameState == GameStateEnum.PLAYER_BASE;
        }

        private void MightButtonPressed()
        {
            // Opens the profile of the local player, using the id held by AccountSystem.
            long playerId = Systems.Get<AccountSystem>().PlayerId;
            Systems.Get<PlayerProfileSystem>().OpenPlayerProfileScreen(playerId);
        }

        private void VipButtonPressed()
        {
            EventsManager.SendEvent(new OpenScreen().Set(EventsScreenAsset.AssetName));
        }

        private void HardCurrencyButtonPressed()
        {
            // The shop click is tracked with the player-base header as its source before the shop
            // screen is opened.
            EventsManager.SendEvent(new ShopClickTrackingEvent(ShopClickSource.HudHeaderPlayerBase));
            EventsManager.SendEvent(new OpenScreenWithTabs().Set(HCShopScreen.AssetName));
        }

        private void HeroButtonPressed()
        {
            // The hero screen is opened by a literal screen name rather than through an asset
            // reference.
            EventsManager.SendEvent(new OpenScreenWithTabs().Set("HeroScreen"));
        }
    }
}
