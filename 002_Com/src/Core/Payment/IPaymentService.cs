using System;

namespace Core.Payment
{
    /// <summary>
    /// The store's billing as the payments system uses it: Init, then GetProductInfos answers
    /// OnProductInfosReceived or OnProductInfosFailed; BuyPackage answers OnPurchaseSuccess with the
    /// product identifier or OnPurchaseFailed.
    /// </summary>
    public interface IPaymentService
    {
        bool CheckForUnfinishedTransactionsOnInit { get; set; }

        event Action<IGamePaymentPackage[]> OnProductInfosReceived;
        event Action<PaymentErrorVO> OnProductInfosFailed;
        event Action<string> OnPurchaseSuccess;
        event Action<PaymentErrorVO> OnPurchaseFailed;

        void Init(Action<bool> onInit);

        void GetProductInfos();

        void BuyPackage(IGamePaymentPackage package);

        void CheckForUnfinishedTransactions();
    }
}
