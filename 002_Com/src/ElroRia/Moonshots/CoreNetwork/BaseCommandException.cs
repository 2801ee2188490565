/*
 * Exception that carries only a message; ServerConnectionException derives from it.
 */
using System;
using ElroRia.Moonshots.CoreNetwork;

namespace ElroRia.Moonshots.CoreNetwork
{    public class BaseCommandException : Exception
    {
        public BaseCommandException( string message ) : base( message )
        {
        }
    }
}
