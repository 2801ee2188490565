/*
 * Installs the core payment module with the command ids below and, once modules are ready, starts
 * the payment service, requests product infos and caches the returned packages by product
 * identifier. Initialize hands out one shared promise that settles when product infos arrive or
 * fail, and a rejected one is retried on the next call. BuyPackage needs that service and allows
 * one pending purchase at a time. The purchase callbacks settle its promise and send an analytics
 * event with a price parsed from the package's display string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

using Core;
using Core.Payment;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.CorePayments
{
    public class Additional
    {
        public string currency { get; set; }
        public string price { get; set; }
    }
    public class PaymentPackage
    {
        public string packageName { get; set; }
        public string currency1 { get; set; }
        public string currency2 { get; set; }
        public string currency1_regular { get; set; }
        public string currency2_regular { get; set; }
        public object custom { get; set; }
        public Additional additional { get; set; }
        public int bonusInPercent { get; set; }
        public object itemType { get; set; }
    }

    public class PaymentsSystem : MoonshotsMonoBehaviour, ISystem
    {
        /// <summary>
        /// Set once by the first Initialize call; BuyPackage and the callbacks use it, so
        /// Initialize must have run before a purchase.
        /// </summary>
        protected IPaymentService _service;

        /// <summary>
        /// Cache of store packages keyed by ProductIdentifier, filled by OnProductInfosReceived;
        /// entries are overwritten, never removed.
        /// </summary>
        protected Dictionary<string, IGamePaymentPackage> GamePaymentPackages = new Dictionary<string, IGamePaymentPackage>();

        /// <summary>
        /// The current purchase; it stays set after it settles, so a non-pending value means a new
        /// purchase may start.
        /// </summary>
        protected Promise BuyingPromise;
        /// <summary>
        /// Shared initialization promise; pending while product infos load, replaced with a fresh
        /// one on a retry after rejection.
        /// </summary>
        protected Promise Initialized;

        //////////////
        // Settings //
        //////////////

        virtual protected int VPPCommandId { get { return 18; } }
        /// <summary>
        /// These ids feed NetworkSettings in AwakeSystem; override them in a subclass to use other
        /// command ids.
        /// </summary>
        virtual protected int OTLCommandId { get { return 19; } }
        virtual protected int FTACommandId { get { return 20; } }
        virtual protected int PPLCommandId { get { return 21; } }

        /////////////
        // ISystem //
        /////////////

        public virtual void AwakeSystem()
        {
            CorePaymentModule corePaymentModule = Modularity.InstallModule<CorePaymentModule>();

            NetworkSettings networkSettings = new NetworkSettings();

            networkSettings.SetPPLPackageName(UnityEngine.Application.identifier);
            networkSettings.SetOTL(OTLCommandId);
            networkSettings.SetFTA(FTACommandId);
            networkSettings.SetVPP(VPPCommandId);
            networkSettings.SetPPL(PPLCommandId);

            corePaymentModule.SetNetworkSettings(networkSettings);

            // Initialization waits until Modularity reports ready, then OnReady calls Initialize.
            Modularity.AddOnReadyCallback(OnReady);
        }

        public virtual void PostAwakeSystem()
        {
        }

        protected virtual void OnReady()
        {
            Initialize();
        }

        ///////////////////////
        // Public API Access //
        ///////////////////////

        public virtual IPromise Initialize()
        {
            // Only a missing or settled promise leads to work; a pending one is returned as is, so
            // concurrent callers share one load.
            if (Initialized == null || Initialized.State != Statuses.Pending)
            {
                //First time initializing
                if (_service == null)
                {
                    Initialized = new Promise();

                    _service = Modularity.GetService<IPaymentService>();

                    // Unfinished transactions are checked later, in OnProductInfosReceived, after
                    // the package cache is filled.
                    _service.CheckForUnfinishedTransactionsOnInit = false;

                    _service.OnProductInfosReceived += OnProductInfosReceived;
                    _service.OnProductInfosFailed += OnProductInfosFailed;

                    _service.OnPurchaseSuccess += OnPurchaseSuccess;
                    _service.OnPurchaseFailed += OnPurchaseFailed;

                    // OnInit then requests product infos, which resolve or reject Initialized
                    // through the handlers above.
                    _service.Init(OnInit);
                }
                //Not the first time initializing
                else
                {
                    // A resolved promise is returned unchanged; only a rejected one triggers a new
                    // product info request on the existing service.
                    if (Initialized != null && Initialized.State == Statuses.Rejected)
                    {
                        Initialized = new Promise();
                        OnInit(true);
                    }
                }

                return Initialized;
            }
            else
            {
                return Initialized;
            }
        }

        public virtual IPromise BuyPackage(IGamePaymentPackage package)
        {
            if (package != null)
            {
                // A second call while BuyingPromise is pending is rejected without reaching the
                // service.
                if (BuyingPromise == null || BuyingPromise.State != Statuses.Pending)
                {
                    EventsManager.SendEvent<StartBuyPackageEvent>(null);

                    BuyingPromise = new Promise();
                    _service.BuyPackage(package);
                    return BuyingPromise;
                }
                else
                {
                    return Promise.Rejected(new PurchaseOngoingException("Buying a package while other is in progress"));
                }
            }

            // A null package ends here with a rejected promise and no event or service call.
            Promise promise = new Promise();
            promise.Reject(new PackageNotFoundException("User not logged into store"));
            return promise;
        }

        //////////////////////////
        // Callback Handlers    //
        //////////////////////////

        protected virtual void OnInit(bool initialized)
        {
            // The initialized flag is ignored; product infos are requested whatever the service
            // reported.
            _service.GetProductInfos();
        }

        protected virtual void OnPurchaseFailed(PaymentErrorVO error)
        {
            // Failures arriving with no pending purchase are dropped.
            if (BuyingPromise != null && BuyingPromise.State == Statuses.Pending)
            {
                BuyingPromise.Reject(new PurchaseFailedException(error));
            }
        }

        protected virtual void OnPurchaseSuccess(string packageId)
        {
            //If it's not null it was a new purchase, do the promise callback
            if (BuyingPromise != null)
            {
                BuyingPromise.Resolve();
            }

            IGamePaymentPackage package = GetPaymentPackage(packageId);

            float price = GetPriceForPackage(package);

            //analytics
            EventsManager.SendEvent(new PurchaseCompleteEvent().Set(price, package.ShopData.Currency, packageId));

        }

        protected virtual void OnProductInfosReceived(IGamePaymentPackage[] packages)
        {
            for (int i = 0; i < packages.Length; i++)
                GamePaymentPackages[packages[i].ProductIdentifier] = packages[i];

            // Runs after the cache is filled, so purchase callbacks it may trigger can find their
            // packages.
            _service.CheckForUnfinishedTransactions();

            //We are done initializing
            Initialized.Resolve();
            EventsManager.SendEvent<ProductInfosReceivedEvent>(null);
        }

        protected virtual void OnProductInfosFailed(PaymentErrorVO data)
        {
            // A rejected Initialized lets the next Initialize call retry through OnInit.
            Initialized.Reject(new ProductInfosFailedException(data));
        }

        ////////////////////////
        // Public Helpers     //
        ////////////////////////

        public IGamePaymentPackage GetPaymentPackage(string packageId)
        {
            IGamePaymentPackage package = null;

            // An unknown id leaves package null; a null id makes TryGetValue throw
            // ArgumentNullException.
            GamePaymentPackages.TryGetValue(packageId, out package);

            return package;
        }

        ////////////////////////
        // Static Helpers     //
        ////////////////////////
        private const string RegexPrice = @"[0-9]+";

        public static float GetPriceForPackage(IGamePaymentPackage package)
        {
            float price = 0;
            if (package != null && package.ShopData != null)
            {
                // Each run of digits in the display price becomes one match; symbols, spaces and
                // separators are dropped.
                MatchCollection priceMatches = Regex.Matches(package.ShopData.PriceAsString, RegexPrice);
                //build the price of the package with all the numbers we got from the regex
                string numbers = string.Empty;
                for (int i = 0; i < priceMatches.Count; i++)
                {
                    if (i == 0)
                    {
                        numbers = string.Format("{0}{1}", numbers, priceMatches[i]);
                    }
                    else
                    {
                        // treat the last group as decimals only if it has fewer than three digits
                        if (i == priceMatches.Count - 1 && priceMatches[i].Length < 3)
                        {
                            // A short final group is read as decimals: "$1,299.99" gives 1, 299,
                            // 99 and builds "1299.99", while "1.000" gives 1, 000 and builds
                            // "1000".
                            numbers = string.Format("{0}.{1}", numbers, priceMatches[i]);
                        }
                        else
                        {
                            numbers = string.Format("{0}{1}", numbers, priceMatches[i]);
                        }
                    }
                }

                try
                {
                    // Invariant culture makes the dot built above the decimal point; a price with
                    // no digits leaves numbers empty, Parse throws and price stays 0.
                    price = float.Parse(numbers, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {

                }
            }

            return price;
        }
    }
}
