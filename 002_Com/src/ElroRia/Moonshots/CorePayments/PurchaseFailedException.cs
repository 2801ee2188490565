/*
 * Carries the service's PaymentErrorVO; a pending purchase promise is rejected with it.
 */
using System;
using Core.Payment;

namespace ElroRia.Moonshots.CorePayments
{
    public class PurchaseFailedException : Exception
    {
        public PaymentErrorVO error { get; private set; }

        public PurchaseFailedException(PaymentErrorVO error)
        {
            this.error = error;
        }
    }
}
