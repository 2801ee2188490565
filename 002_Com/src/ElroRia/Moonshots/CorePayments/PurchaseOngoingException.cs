using System;

namespace ElroRia.Moonshots.CorePayments
{
    /// <summary>
    /// Rejects a second purchase while the first promise is still pending.
    /// </summary>
    public class PurchaseOngoingException : Exception
    {
        /// <summary>
        /// Create the exception with a message
        /// </summary>
        /// <param name="message">The message</param>
        public PurchaseOngoingException(string message)
            : base(message)
        {
        }
    }
}
