/*
 * Sale variant of the offer tile that adds a banner, ribbon, description, countdown timer, extra
 * amount info and a short preview of the offer contents. Before the layout spawns, it builds a
 * banner sprite id from the offer's character name id; if that sprite exists, it uses the
 * dedicated banner layout. InitializeData fills every label from MillenniumPaymentsSystem and the
 * affixes, then starts base initialization and the spawning of all slots. A one-second update
 * handler refreshes the timer label. The contents preview can end in a button that opens the
 * details dialog for the same offer.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class HCShopSale : HCShopOffer
    {
        /// <summary>
        /// Hides the base constant: the inherited visibility poll keeps its 0.2-second interval,
        /// and only the timer here uses one second.
        /// </summary>
        private const float SECONDS_TO_UPDATE_TIMER = 1.0f;

        [SerializeField]
        protected ModularLayout BannerLayout = default;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent BannerSlot = default;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Ribbon = default;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description = default;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Timer = default;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent AmountInfo = default;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent Contents = default;

        /// <summary>
        /// Number of preview slots: real entries are capped at this when _hasMoreButton is set, and
        /// empty placeholders pad the list up to it.
        /// </summary>
        [SerializeField] private int _contentShown = 3;

        [SerializeField] private AssetReference _hcShopDetailsDialog;

        /// <summary>
        /// Formatted with the offer's character name id; with the default format, an id x gives
        /// x_banner.
        /// </summary>
        [SerializeField] private string _bannerSpriteIdFormat = "{0}_banner";
        [SerializeField] private bool _hasMoreButton = true;
        [SerializeField] private LocalizationKey _extraInfoFormat = default;

        private UpdateHandler _updateHandler = default;

        private string _lastTime = default;

        private MillenniumPaymentsSystem _paymentsSystem = default;
        private ConsumablesSystem _consumablesSystem = default;

        private Affixes _affixes = default;

        private string _bannerSpriteId = default;
        private bool _bannerExists = default;

        protected override void Awake()
        {
            base.Awake();
            _paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            _affixes = Systems.Get<IAffixesHolder>().Affixes;
            _updateHandler = this.CreateUpdateHandler(UpdateTimer, SECONDS_TO_UPDATE_TIMER);
        }

        protected override IPromise SpawnLayout()
        {
            // If OriginalModel is not HCShopOfferParameters, the banner fields keep their defaults
            // and no banner is spawned in InitializeData.
            HCShopOfferParameters hcShopParams = OriginalModel as HCShopOfferParameters;
            if (hcShopParams != null)
            {
                _bannerSpriteId = GetBannerSpriteId(hcShopParams.Offer);
                // _bannerExists decides both which layout spawns here and whether BannerSlot is
                // filled in InitializeData.
                _bannerExists = AssetProvider.SpriteExists(_bannerSpriteId);
                if (_bannerExists)
                {
                    return SpawnBannerLayout();
                }

            }

            return base.SpawnLayout();
        }

        protected override IPromise InitializeData()
        {
            AmountInfo.Parameters.Text = _paymentsSystem.GetHcAmountFormatted(Model.Contents, _extraInfoFormat);

            if (Model.Offer != null)
            {
                // Without an offer the timer keeps its serialized text, but it is still spawned
                // below.
                Timer.Parameters.Text = _paymentsSystem.GetRemainingOfferTime(Model.Offer.WodId);
            }

            Ribbon.Parameters.Text = _affixes.Title.Format(_paymentsSystem.GetOfferCharaNameId(Model.Offer));
            Description.Parameters.Text = _affixes.Description.Format(_paymentsSystem.GetOfferCharaNameId(Model.Offer));

            Contents.Parameters.EntriesParameters = GetContentsParameters();

            BannerSlot.Parameters.SpriteId = _bannerSpriteId;


            // Spawn calls start as their expressions are evaluated: the banner and ribbon here,
            // before base.InitializeData is called, and the other slots as the ThenAll arguments
            // are evaluated right after that call, not after it resolves.
            IPromise bannerPromise = _bannerExists ? SpawnContentInLayout(BannerSlot, BannerSlot.Parameters) : Promise.Resolved();
            IPromise ribbonPromise = Model.ShowTitle ? SpawnContentInLayout(Ribbon, Ribbon.Parameters) : Promise.Resolved();

            // Timer goes to slot Timer when the title ribbon is shown and to TimerDeco otherwise;
            // this must be set before the Timer spawn below.
            Timer.SlotId = Model.ShowTitle ? "Timer" : "TimerDeco";

            return base.InitializeData()
                .ThenAll(ribbonPromise,
                    SpawnContentInLayout(Timer, Timer.Parameters),
                    SpawnContentInLayout(Description, Description.Parameters),
                    SpawnContentInLayout(AmountInfo, AmountInfo.Parameters),
                    SpawnContentInLayout(Contents, Contents.Parameters),
                    bannerPromise);
        }

        protected override IPromise OnDataChanged()
        {
            AmountInfo.Parameters.Text = _paymentsSystem.GetHcAmountFormatted(Model.Contents, _extraInfoFormat);
            AmountInfo.As<LabelWidget>().ApplyParameters(AmountInfo.Parameters);

            Contents.Parameters.EntriesParameters = GetContentsParameters();
            Contents.As<EntryList>().UpdateData(Contents.Parameters);

            Description.Parameters.Text = _affixes.Description.Format(_paymentsSystem.GetOfferCharaNameId(Model.Offer));
            Description.As<LabelWidget>().ApplyParameters(Description.Parameters);

            Ribbon.Parameters.Text = _affixes.Title.Format(_paymentsSystem.GetOfferCharaNameId(Model.Offer));
            LabelWidget ribbonWidget = Ribbon.As<LabelWidget>();
            // The ribbon is only spawned when ShowTitle was set, so its widget may be absent.
            if (ribbonWidget != null)
            {
                ribbonWidget.ApplyParameters(Ribbon.Parameters);
            }

            // The banner widget is absent when no banner sprite existed at layout time; the id is
            // recomputed from the current offer, while _bannerSpriteId keeps its earlier value.
            ImageWidget bannerLayout = BannerSlot.As<ImageWidget>();
            if (bannerLayout != null)
            {
                bannerLayout.SetSprite(
                    GetBannerSpriteId(Model.Offer));
            }

            return base.OnDataChanged();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            _updateHandler.StartUpdate(0f);
        }
        public override void Dispose()
        {
            _updateHandler.StopUpdate();
            base.Dispose();
        }

        protected virtual string GetBannerSpriteId(Com.Elroria.Millennium.Protobuf.Payment.Offer offer)
        {
            var charaNameId = _paymentsSystem.GetOfferCharaNameId(offer);
            return string.Format(_bannerSpriteIdFormat, charaNameId);
        }

        private IPromise SpawnBannerLayout()
        {
            if (BannerLayout != null)
            {
                // _layoutInstance is assigned directly in place of the base layout; if
                // BannerLayout is not assigned, the default layout is used even though a banner
                // sprite exists.
                _layoutInstance = ModularLayoutLoader.Spawn(BannerLayout, transform);
                return Promise.Resolved();
            }

            return base.SpawnLayout();
        }

        private void UpdateTimer()
        {
            if (Model.Offer != null)
            {
                string time = _paymentsSystem.GetRemainingOfferTime(Model.Offer.WodId);
                // The label is written only when the formatted text changes, so ticks with
                // unchanged text skip the update.
                if (_lastTime != time)
                {
                    Timer.As<LabelWidget>().SetText(time);
                }
                _lastTime = time;
            }
        }

        // CONTENTS -----------------------------------------------------------
        protected List<object> GetContentsParameters()
        {
            var rewardParameters = new List<object>();

            for (int i = 0; i < Model.Contents.Count; i++)
            {
                // The cap applies only with the more button. With _contentShown 3, five valid
                // pieces give three entries plus the button, and one valid piece gives one entry,
                // two placeholders and the button; without the button every valid piece is listed.
                if (rewardParameters.Count >= _contentShown && _hasMoreButton)
                {
                    break;
                }

                var piece = Model.Contents[i];
                if (_consumablesSystem.GetConsumableByWod(piece.WodId) != null)
                {
                    // HighlightItems may be null here, as in the details dialog, meaning nothing is highlighted.
                    rewardParameters.Add(new ElroRia.Millenium.Consumables.Widgets.ConsumableRewardEntryParameters(piece.WodId, (int)piece.Amount, Model.HighlightItems != null && Model.HighlightItems.Contains(piece.WodId)));
                }
            }

            while (rewardParameters.Count < _contentShown)
            {
                // Placeholder entries with WodId -1, amount 0 and no highlight keep the preview at
                // a fixed length.
                rewardParameters.Add(new ElroRia.Millenium.Consumables.Widgets.ConsumableRewardEntryParameters(-1, 0, false));
            }

            if (_hasMoreButton)
            {
                // The trailing entry opens the details dialog; its lambda argument is ignored.
                rewardParameters.Add(new ItemAndActionParameters(-1, (x => { OnShowOfferContents(); })));
            }

            return rewardParameters;
        }

        /// <summary>
        /// Sends an inspect_game_package tracking event, then opens the details dialog for the
        /// current offer with an affirmative action that buys that offer.
        /// </summary>
        protected void OnShowOfferContents()
        {
            MillenniumPaymentsSystem paymentsSystems = Systems.Get<MillenniumPaymentsSystem>();
            Com.Elroria.Millennium.Protobuf.Payment.Offer currentOffer = Model.Offer;
            string packageTrackingName = paymentsSystems.GetOfferTrackingName(currentOffer);
            EventsManager.SendEvent<ShopFunnelTrackingEvent>(new ShopFunnelTrackingEvent(ElroRia.Moonshots.Millenium.Tracking.ShopStep.inspect_game_package, $"#{packageTrackingName}"));

            // The dialog model is built from the offer; only HighlightItems is copied over from
            // this tile's model.
            HcShopDetailsDialogParameters detailsDialogParams = new HcShopDetailsDialogParameters().Set(currentOffer);
            detailsDialogParams.HighlightItems = Model.HighlightItems;

            detailsDialogParams.Affirmative = () =>
            {
                MillenniumPaymentsSystem paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
                paymentsSystem.BuyOffer(currentOffer);
            };

            // The dialog is opened by sending an OpenDialog event carrying the serialized asset's
            // name.
            var dialogParams = new OpenDialog().Set(_hcShopDetailsDialog.AssetName, detailsDialogParams, false);
            EventsManager.SendEvent(dialogParams);
        }
    }
}
