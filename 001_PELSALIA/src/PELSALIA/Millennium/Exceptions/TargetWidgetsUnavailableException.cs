/*
 * Declares an exception type with a message constructor and a parameterless one, both passing on
 * to Exception.
 */
using System;

namespace PELSALIA.Millennium.Exceptions
{
    public class TargetWidgetsUnavailableException : Exception
    {
        public TargetWidgetsUnavailableException(string message) : base(message)
        {
        }

        public TargetWidgetsUnavailableException()
        {
        }
    }
}
