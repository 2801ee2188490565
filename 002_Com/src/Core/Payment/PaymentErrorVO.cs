namespace Core.Payment
{
    /// <summary>
    /// A payment failure as the payment service reports it: its code and a readable message.
    /// </summary>
    public class PaymentErrorVO
    {
        public PaymentErrorVO(PaymentErrorCode code, string message)
        {
            Code = code;
            Message = message;
        }

        public PaymentErrorCode Code { get; private set; }

        public string Message { get; private set; }
    }
}
