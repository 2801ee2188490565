/*
 * Carries the PaymentErrorVO when fetching product infos fails; PaymentsSystem rejects its
 * initialization promise with it.
 */
using System;
using Core.Payment;

namespace ElroRia.Moonshots.CorePayments
{
    public class ProductInfosFailedException : Exception
    {
        public PaymentErrorVO error { get; private set; }

        public ProductInfosFailedException(PaymentErrorVO error)
        {
            this.error = error;
        }
    }
}
