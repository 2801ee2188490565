// Stands in for the store billing the payment module talks to on a device: no store is on this
// machine, so the module lists only the products a caller has paid for with Pay, and every other
// purchase answers unpaid. A paid purchase is checked with the game server (the VPP request),
// which grants it.
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace Core.Payment
{
    public class CorePaymentModule : IPaymentService
    {
        private const string UNPAID = "Not paid: no store account on this device";

        private NetworkSettings _networkSettings = new NetworkSettings();
        private readonly Dictionary<string, GamePaymentPackage> _products = new Dictionary<string, GamePaymentPackage>();
        private readonly HashSet<string> _paid = new HashSet<string>();

        public bool CheckForUnfinishedTransactionsOnInit { get; set; }

        public event Action<IGamePaymentPackage[]> OnProductInfosReceived;
        public event Action<PaymentErrorVO> OnProductInfosFailed;
        public event Action<string> OnPurchaseSuccess;
        public event Action<PaymentErrorVO> OnPurchaseFailed;

        public void SetNetworkSettings(NetworkSettings networkSettings)
        {
            _networkSettings = networkSettings;
        }

        public void Init(Action<bool> onInit)
        {
            onInit(true);
        }

        public void GetProductInfos()
        {
            if (OnProductInfosReceived != null)
                OnProductInfosReceived(new List<GamePaymentPackage>(_products.Values).ToArray());
        }

        /// <summary>
        /// The store has taken the player's payment for one purchase of the product: the product
        /// is listed from now on and its next purchase completes.
        /// </summary>
        public void Pay(string productIdentifier, string priceAsString, string currency)
        {
            if (!_products.ContainsKey(productIdentifier))
                _products[productIdentifier] = new GamePaymentPackage(productIdentifier, new PaymentShopData(priceAsString, currency));
            _paid.Add(productIdentifier);
        }

        public void BuyPackage(IGamePaymentPackage package)
        {
            if (package == null)
            {
                Fail(new PaymentErrorVO(PaymentErrorCode.PACKAGE_IS_NULL, "No package"));
                return;
            }

            string productIdentifier = package.ProductIdentifier;
            if (!_paid.Remove(productIdentifier))
            {
                Fail(new PaymentErrorVO(PaymentErrorCode.INVALID_ACCOUNT, UNPAID));
                return;
            }

            string customData = package.CustomData ?? PackageCustomDataManager.Instance.GetCustomData(productIdentifier);
            VPPCommand command = new VPPCommand(_networkSettings.VPP, InEditorPaymentShop.Local.ToString(), Guid.NewGuid().ToString("N"), customData);
            Systems.Get<ISendCommand>().SendCommand(command).Then(() =>
            {
                if (command.Response.ResponseCode == 0)
                {
                    if (OnPurchaseSuccess != null)
                        OnPurchaseSuccess(productIdentifier);
                }
                else
                {
                    Fail(new PaymentErrorVO(PaymentErrorCode.INVALID_ACCOUNT, command.Response.PHPResponse));
                }
            }, exception => Fail(new PaymentErrorVO(PaymentErrorCode.INVALID_ACCOUNT,
                command.Response != null ? command.Response.PHPResponse : exception.Message)));
        }

        /// <summary>
        /// Purchases complete or fail while BuyPackage runs, so none is left unfinished.
        /// </summary>
        public void CheckForUnfinishedTransactions()
        {
        }

        private void Fail(PaymentErrorVO error)
        {
            if (OnPurchaseFailed != null)
                OnPurchaseFailed(error);
        }

        private class GamePaymentPackage : IGamePaymentPackage
        {
            public GamePaymentPackage(string productIdentifier, PaymentShopData shopData)
            {
                ProductIdentifier = productIdentifier;
                ShopData = shopData;
            }

            public string ProductIdentifier { get; private set; }
            public PaymentShopData ShopData { get; private set; }
            public string CustomData { get; set; }
        }

        private sealed class VPPCommand : ClientServerCommand<VPPRequest, VPPResponse>
        {
            public VPPCommand(int messageId, string store, string receipt, string customData) : base(messageId)
            {
                Request.Store = store;
                Request.Receipt = receipt;
                Request.CustomData = customData;
            }

            public VPPResponse Response { get; private set; }

            public override void ProcessResponse(VPPResponse response)
            {
                Response = response;
            }
        }
    }
}
