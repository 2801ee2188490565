using System;

namespace ElroRia.Moonshots.CorePayments
{
    /// <summary>
    /// Also used when the package passed to buying is null.
    /// </summary>
    public class PackageNotFoundException : Exception
    {
        /// <summary>
        /// Create the exception with a message
        /// </summary>
        /// <param name="message">The message</param>
        public PackageNotFoundException(string message)
            : base(message)
        {
        }
    }
}
