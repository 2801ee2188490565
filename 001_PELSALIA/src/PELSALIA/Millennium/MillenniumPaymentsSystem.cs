/*
 * Keeps the shop's offers in step with the server, turns them into prices, countdowns, names and
 * tracking strings, and starts purchases. On awake it hooks the game-config download, two debug
 * commands, two once-a-second timeout checks, and the login and server-offer events. A login asks
 * for offers. A server update sets the global end time, drops outranked starter packs, sets the
 * starter-pack end time, stores the list and sends OffersUpdatedEvent. Store product info then
 * files each package and tags it with its offer's WodId. Prices and names need both the stored
 * offers and the config-built characteristic lookup.
 */
using System;
using Core.Payment;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Payments.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CorePayments;
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using System.Collections.Generic;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.Millenium.Payments.Events;

namespace PELSALIA.Millennium
{
    public class MillenniumPaymentsSystem : PaymentsSystem
    {
        [SerializeField]
        [NotNull]
        LocalizationKey _unknownPrice;
        [SerializeField]
        [NotNull]
        protected LocalizationKey GenericBtnOkayKey;

        [SerializeField]
        protected string iOSPackageFormat = "package_ios_{0}";
        /// <summary>
        /// BuildPaymentPackageId puts an offer's PackageId at {0}, so PackageId "abc" becomes
        /// "package_gps_abc", and that id is matched against store product identifiers.
        /// </summary>
        [SerializeField]
        protected string AndroidPackageFormat = "package_gps_{0}";
        /// <summary>
        /// Hours come from TotalHours, so they can pass 23: 90061 seconds gives "25h:01m:01s".
        /// </summary>
        [SerializeField]
        string _timeFormat = "{0:D2}h:{1:D2}m:{2:D2}s";
        /// <summary>
        /// Wraps a tracking name or exception type name, e.g. "#TimeoutException".
        /// </summary>
        [SerializeField]
        public string TrackingFormat = "#{0}";

        [SerializeField]
        int[] _starterPacksCharacteristicsIdByOrder = new int[0];

        protected override int VPPCommandId
        {
            get { return 1001; }
        }

        protected override int OTLCommandId
        {
            get { return 1003; }
        }

        protected override int FTACommandId
        {
            get { return 1002; }
        }

        protected override int PPLCommandId
        {
            get { return 1000; }
        }

        private readonly Dictionary<int, OfferCharacteristicWod> _offerCharacteristicsById =
            new Dictionary<int, OfferCharacteristicWod>(); //Holds information about the offers defined at definitionmetadata.
        private readonly Dictionary<int, Offer> _offersByWodId = new Dictionary<int, Offer>(); //Holds information about the available offers on server.
        /// <summary>
        /// Only offers whose last server value of SecondsUntilReset was positive have an entry
        /// here.
        /// </summary>
        private readonly Dictionary<int, DateTime> _offersSecondsUntilReset = new Dictionary<int, DateTime>(); //Holds the time at which each offer resets
        /// <summary>
        /// Absolute local time built from the server's relative seconds; until the first update it
        /// is DateTime.MinValue, so the remaining time reads as 0.
        /// </summary>
        public DateTime OffersEndTime { get; private set; }

        public List<Offer> Offers { get; private set; }
        /// <summary>
        /// Stays true after the end time passes, until a server update with no positive per-offer
        /// reset clears it.
        /// </summary>
        public bool IsStarterPackActive => _starterPackOffersEndTime != DateTime.MinValue;

        private GameConfig _gameConfig;
        private DateTime _starterPackOffersEndTime;
        private UpdateHandler _offersTimeout;
        private UpdateHandler _starterPackOfferTimeout;

        public override void AwakeSystem()
        {
            base.AwakeSystem();
            // Until this callback runs, _gameConfig is null and the characteristic lookup is
            // empty, so names, categories and banners resolve to null or empty.
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(SetGameConfig);
            // Debug console commands: one forces an offers query, and the other sends a payout
            // command for a given offer price id.
            CommandHandlers.RegisterCommandHandler(() => { EventsManager.SendEvent<OffersAvailableQueryEvent>(null); },
                "ShopUpdateOffers");
            CommandHandlers.RegisterCommandHandler<int>((offerPriceWodId) =>
            {
                Systems.Get<MillenniumNetworkSystem>().SendCommand(new PayoutCheatCommand(offerPriceWodId));
            }, "ShopPayoutCheat");
            // Both checks run once per second while started, and each stops itself once its time
            // runs out.
            _offersTimeout = this.CreateUpdateHandler(CheckOffersTimeout, 1.0f);
            _starterPackOfferTimeout = this.CreateUpdateHandler(CheckStarterPackOffersTimeout, 1.0f);
            // DateTime.MinValue means no starter pack is running.
            _starterPackOffersEndTime = DateTime.MinValue;
            this.Listeners().Add<ServerOffersUpdatedEvent>(OnServerOffersUpdatedEvent)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent);
        }

        protected override void OnReady()
        {
        }

        /// <summary>
        /// For each store package, it stores the package by product identifier, then looks for the
        /// stored offer whose built package id matches, ignoring case. That offer's WodId is saved
        /// as the package's custom data, and a package with no matching offer gets none. Matching
        /// only sees offers already received, so offers that arrive later are not tagged here.
        /// </summary>
        protected override void OnProductInfosReceived(IGamePaymentPackage[] packages)
        {
            for (var i = 0; i < packages.Length; i++)
            {
                var productIdentifier = packages[i].ProductIdentifier;
                GamePaymentPackages[productIdentifier] = packages[i];
                var offerId = string.Empty;
                foreach (var offer in _offersByWodId.Values)
                {
                    if (string.Compare(BuildPaymentPackageId(offer.PackageId), productIdentifier,
                            StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        offerId = offer.WodId.ToString();
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(offerId))
                {
                    PackageCustomDataManager.Instance.AddCustomData(productIdentifier, offerId);
                }
            }

            _service.CheckForUnfinishedTransactions();
            // Resolved only after every package is stored and tagged.
            Initialized.Resolve();
            EventsManager.SendEvent<ProductInfosReceivedEvent>(null);
        }

        /// <summary>
        /// Once the starter-pack end time is reached, it stops polling and asks the server for
        /// offers again, and the reply sets new end times.
        /// </summary>
        void CheckStarterPackOffersTimeout()
        {
            if (_starterPackOffersEndTime != DateTime.MinValue)
            {
                var remainingTime = (_starterPackOffersEndTime - DateTime.Now).TotalSeconds;
                remainingTime = remainingTime <= 0 ? 0 : remainingTime;
                if (remainingTime <= 0)
                {
                    _starterPackOfferTimeout.StopUpdate();
                    EventsManager.SendEvent<OffersAvailableQueryEvent>(null);
                }   
            }
        }
        
        /// <summary>
        /// The global counterpart of the starter-pack check: it stops at 0 remaining seconds and
        /// requests fresh offers.
        /// </summary>
        void CheckOffersTimeout()
        {
            var leftSeconds = GetRemainingOffersTimeInSeconds();
            if (leftSeconds <= 0)
            {
                _offersTimeout.StopUpdate();
                EventsManager.SendEvent<OffersAvailableQueryEvent>(null);
            }
        }

        /// <summary>
        /// Returns null for a null or empty list.
        /// </summary>
        public Offer GetFirstOffer() => Offers?.Count > 0 ? Offers[0] : null;

        /// <summary>
        /// Clamps past end times to 0 and truncates toward zero: 12.9 seconds left returns 12.
        /// </summary>
        public int GetRemainingOffersTimeInSeconds()
        {
            var remainingTime = (OffersEndTime - DateTime.Now).TotalSeconds;
            remainingTime = remainingTime <= 0 ? 0 : remainingTime;
            return (int) remainingTime;
        }

        /// <summary>
        /// Rebuilt on each config download; Dictionary.Add throws if two characteristics share an
        /// Id.
        /// </summary>
        private void SetGameConfig(GameConfigScriptable config)
        {
            _gameConfig = config.GameConfig;
            _offerCharacteristicsById.Clear();
            for (var i = 0; i < _gameConfig.OfferCharacteristics.Length; i++)
            {
                var offerCharacteristic = _gameConfig.OfferCharacteristics[i];
                _offerCharacteristicsById.Add(offerCharacteristic.Id, offerCharacteristic);
            }
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            EventsManager.SendEvent<OffersAvailableQueryEvent>(null);
        }

        /// <summary>
        /// The order matters: pruning runs before the starter-pack time is picked and before the
        /// list is stored, so removed offers never reach Offers or the lookups.
        /// </summary>
        private void OnServerOffersUpdatedEvent(ServerOffersUpdatedEvent eventData)
        {
            SetOffersSecondsLeft(eventData.SecondsUntilReset);
            
            RemoveExtraStarterPacks(eventData.OfferList);

            // -1 stands for no starter pack. The last remaining offer with positive
            // SecondsUntilReset wins, so values 0, 300, 120 give 120.
            long starterPackSecondsLeft = -1;
            for (int i = 0; i < eventData.OfferList.Count; i++)
            {
                var offer = eventData.OfferList[i];
                if(offer.SecondsUntilReset > 0)
                {
                    starterPackSecondsLeft = offer.SecondsUntilReset;
                }
            }
            
            SetStarterPackOfferSecondsLeft(starterPackSecondsLeft);
            
            SetOffers(eventData.OfferList);

            // The system reports ready only after Initialize completes, and this runs on every
            // update.
            this.Initialize().Then(() => { Systems.Get<ReadySystem>().AddReady<MillenniumPaymentsSystem>(this); });

            EventsManager.SendEvent<OffersUpdatedEvent>(null);
        }

        /// <summary>
        /// Changes the list in place. With order [10, 20, 30] and offers with characteristics 10
        /// and 30, the best index is 2, so offers with 10 and 20 go and 30 stays. If no starter
        /// pack is present the best index stays 0 and nothing is removed, and several offers
        /// sharing the top id are all kept.
        /// </summary>
        private void RemoveExtraStarterPacks(IList<Offer> offerList)
        {
            var bestStarterOfferIndex = 0;
            for (var i = 0; i < offerList.Count; i++)
            {
                var offer = offerList[i];

                for (var j = 0; j < _starterPacksCharacteristicsIdByOrder.Length; j++)
                {
                    if (offer.CharacteristicId == _starterPacksCharacteristicsIdByOrder[j])
                    {
                        if (j > bestStarterOfferIndex)
                        {
                            bestStarterOfferIndex = j;
                        }
                    }
                }
                
            }

            
            // Matches are collected first and removed afterwards, because removing while looping
            // by index would skip the entry after each removal.
            var offersToRemove = new List<Offer>(0);
            for (int i = 0; i < bestStarterOfferIndex; i++)
            {
                var offerCharacteristicId = _starterPacksCharacteristicsIdByOrder[i];
                for (int j = 0; j < offerList.Count; j++)
                {
                    var offer = offerList[j];
                    if(offer.CharacteristicId == offerCharacteristicId)
                    {
                        offersToRemove.Add(offer);
                    }
                }
            }

            for (int i = 0; i < offersToRemove.Count; i++)
            {
                offerList.Remove(offersToRemove[i]);
            }
        }

        /// <summary>
        /// Puts the offer id in the package's CustomData before handing the package to the base
        /// BuyPackage overload.
        /// </summary>
        public IPromise BuyPackage(string packageId, string offerId)
        {
            if (GamePaymentPackages.TryGetValue(packageId, out var gamePackage))
            {
                gamePackage.CustomData = offerId;
            }       
            

            return BuyPackage(gamePackage);
        }

        private void SetOffersSecondsLeft(long secondsLeft)
        {
            // Stored as an absolute time so the per-second check and the countdown text read it
            // against the current clock.
            OffersEndTime = DateTime.Now.AddSeconds(secondsLeft);
            _offersTimeout.StartUpdate();
        }

        /// <summary>
        /// -1 clears the starter-pack state without touching its timer; any other value sets a new
        /// end time and starts polling.
        /// </summary>
        private void SetStarterPackOfferSecondsLeft(long secondsLeft)
        {
            if (secondsLeft == -1)
            {
                _starterPackOffersEndTime = DateTime.MinValue;
            }
            else
            {
                _starterPackOffersEndTime = DateTime.Now.AddSeconds(secondsLeft);
                _starterPackOfferTimeout.StartUpdate();
            }
        }
        
        /// <summary>
        /// Offers is replaced with the new list, but the lookups are only added to or overwritten.
        /// Entries for offers missing from a later list stay there.
        /// </summary>
        private void SetOffers(List<Offer> offerList)
        {
            Offers = offerList;
            for (var i = 0; i < offerList.Count; i++)
            {
                var offer = offerList[i];
                _offersByWodId[offer.WodId] = offer;

                if (offer.SecondsUntilReset > 0)
                {
                    _offersSecondsUntilReset[offer.WodId] = DateTime.Now.AddSeconds(offer.SecondsUntilReset);
                }
                else
                {
                    _offersSecondsUntilReset.Remove(offer.WodId);
                }
            }
        }

        /// <summary>
        /// Returns null when the offer WodId is unknown or its characteristic is not in the loaded
        /// config.
        /// </summary>
        public string GetOfferCategory(int offerWodId)
        {
            if (_offersByWodId.TryGetValue(offerWodId, out var offer))
            {
                var characteristic = GetOfferCharacteristic(offer.CharacteristicId);
                if (characteristic != null)
                {
                    return characteristic.Category;
                }
            }

            return null;
        }

        private OfferCharacteristicWod GetOfferCharacteristic(int characteristicId)
        {
            OfferCharacteristicWod offerCharacteristic = null;
            _offerCharacteristicsById.TryGetValue(characteristicId, out offerCharacteristic);

            return offerCharacteristic;
        }

        /// <summary>
        /// Reads the store's localized price; before store data for that package arrives, it falls
        /// back to the unknown-price text.
        /// </summary>
        public string GetPriceAsStringFromPackageId(string offerPackageId)
        {
            var packageId = BuildPaymentPackageId(offerPackageId);
            var paymentPackage = GetPaymentPackage(packageId);
            if (paymentPackage?.ShopData != null)
            {
                return paymentPackage.ShopData.PriceAsString;
            }

            return _unknownPrice.Text();
        }

        public string GetPriceAsString(Offer offer) => GetPriceAsStringFromPackageId(offer.PackageId);

        /// <summary>
        /// Finds the price entry by OfferPriceId, looks up a characteristic by that entry's
        /// TargetOfferWodId, and builds a package id from the characteristic's OfferId followed by
        /// the price id.
        /// </summary>
        public string GetPriceAsStringFromPriceId(int priceId)
        {
            // Before the game config is loaded _gameConfig is null, and the price is unknown.
            if (_gameConfig == null)
            {
                return _unknownPrice.Text();
            }
            var offerPriceWod =
                Array.Find(_gameConfig.OfferPrices, (OfferPriceWod offer) => offer.OfferPriceId == priceId);
            if (offerPriceWod != null)
            {
                var charOffer = GetOfferCharacteristic(offerPriceWod.TargetOfferWodId);
                if (charOffer != null)
                {
                    // String concatenation: OfferId "starter" with priceId 2 gives "starter2",
                    // which becomes "package_gps_starter2".
                    return GetPriceAsStringFromPackageId(charOffer.OfferId + priceId);
                }
            }

            return _unknownPrice.Text();
        }

        public string BuildPaymentPackageId(string packageId)
        {
            return string.Format(AndroidPackageFormat, packageId);
        }

        public string GetBannerWideSpriteId(Offer offer)
        {
            var characteristic = GetOfferCharacteristic(offer.CharacteristicId);
            if (characteristic != null)
            {
                // A characteristic named "gold" gives "gold_banner_wide".
                return string.Format("{0}_banner_wide", characteristic.Name);
            }

            return null;
        }

        public string GetRemainingOffersTime()
        {
            TimeSpan timespan = TimeSpan.FromSeconds(GetRemainingOffersTimeInSeconds());

            return GetTimespanFormatted(timespan);
        }

        /// <summary>
        /// Uses the offer's own end time when it had a positive reset time, and otherwise the
        /// global offers countdown.
        /// </summary>
        public string GetRemainingOfferTime(int offerId)
        {
            if (_offersSecondsUntilReset.TryGetValue(offerId, out DateTime endDateTime))
            {
                double remainingSecondsDouble = (endDateTime - DateTime.Now).TotalSeconds;
                TimeSpan timespan = TimeSpan.FromSeconds(remainingSecondsDouble);

                return GetTimespanFormatted(timespan);
            }

            return GetRemainingOffersTime();
        }

        private string GetTimespanFormatted(TimeSpan timespan)
        {
            return string.Format(_timeFormat, (int) timespan.TotalHours, timespan.Minutes, timespan.Seconds);
        }

        /// <summary>
        /// Returns an empty string, not null, for a null offer or an unknown characteristic.
        /// </summary>
        public string GetOfferCharaNameId(Offer offer)
        {
            if (offer != null)
            {
                var characteristic = GetOfferCharacteristic(offer.CharacteristicId);
                if (characteristic != null)
                {
                    return characteristic.Name;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sends a checkout funnel event, then buys the built package with the offer's WodId as
        /// custom data. A resolved purchase sends payment_succesful, and a rejected one goes to
        /// HandleException.
        /// </summary>
        public void BuyOffer(Offer protoOffer)
        {
            var paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
            string offerTrackingName = string.Format(paymentsSystem.TrackingFormat,paymentsSystem.GetOfferTrackingName(protoOffer));
            var packageId = paymentsSystem.BuildPaymentPackageId(protoOffer.PackageId);
            EventsManager.SendEvent(new ShopFunnelTrackingEvent(ShopStep.checkout, offerTrackingName));
            Systems.Get<MillenniumPaymentsSystem>().BuyPackage(packageId, protoOffer.WodId.ToString()).Then(
                () =>
                {
                    EventsManager.SendEvent(new ShopFunnelTrackingEvent(ShopStep.payment_succesful, offerTrackingName));
                }
                , (HandleException));
        }

        /// <summary>
        /// Tracks the failure under the exception's type name, then opens a generic dialog. The
        /// dialog's title and description are formatted with that type name, and only the second
        /// button text is set.
        /// </summary>
        void HandleException(Exception ex)
        {
            string exception = string.Format(Systems.Get<MillenniumPaymentsSystem>().TrackingFormat, ex.GetType().Name);
            EventsManager.SendEvent(new ShopFunnelTrackingEvent(ShopStep.payment_failure, exception));
            var affixes = Systems.Get<IAffixesHolder>().Affixes;
            var title = affixes.Title.Format(ex.GetType().Name);
            var description = affixes.Description.Format(ex.GetType().Name);
            GenericDialogParameters parameters = new GenericDialogParameters(title, description)
                .SetButtonTexts(null, GenericBtnOkayKey, null);

            EventsManager.SendEvent(new OpenGenericDialog(parameters));
        }

        /// <summary>
        /// Matches config price entries by Id against the offer's WodId, where
        /// GetPriceAsStringFromPriceId matches by OfferPriceId. It reads the config from the
        /// balancing system and falls back to the offer's NameId.
        /// </summary>
        public string GetOfferTrackingName(Offer offerParameters)
        {
            int offerWodId = offerParameters.WodId;
            var gameConfig = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig;
            var offerPriceWod =
                Array.Find(gameConfig.OfferPrices, (OfferPriceWod offer) => offer.Id == offerWodId);
            if (offerPriceWod != null)
            {
                return offerPriceWod.DebugName;
            }

            return offerParameters.NameId;
        }
        /// <summary>
        /// Sums every entry whose WodId is the hard-currency stat id, so entries of 100 and 50 give
        /// 150, and passes the quantity string into the localized format.
        /// </summary>
        public string GetHcAmountFormatted(List<Quantity> contents,LocalizationKey format)
        {
            var hcTypeId = Systems.Get<MillenniumStatsSystem>().HardCurrency.PossessedStat.Id;
            long amount = 0;
            for (int i = 0; i < contents.Count; i++)
            {
                var content = contents[i];
                if (content.WodId == hcTypeId)
                {
                    amount += content.Amount;
                }
            }

            return Systems.Get<ILocalizationSystem>().Text(format, amount.ToQuantityString());
        }
        /// <summary>
        /// Collects each highlight item's TargetWodId from the price entry whose Id equals the
        /// offer WodId; with no entry or no items, the list is empty.
        /// </summary>
        public List<int> GetOfferHighlight(int offerWodId)
        {
            List<int> highlightItemsList = new List<int>();
            

            var offerPriceWod =
                Array.Find(_gameConfig.OfferPrices, (OfferPriceWod offer) => offer.Id == offerWodId);
            // A missing price entry leaves offerPriceWod null, and no items are highlighted.
            if (offerPriceWod?.HighlightItems != null && offerPriceWod.HighlightItems.Length > 0)
            {
                for (int i = 0; i < offerPriceWod.HighlightItems.Length; i++)
                {
                    highlightItemsList.Add(offerPriceWod.HighlightItems[i].TargetWodId);
                }
            }

            return highlightItemsList;
        }
    }
}
