/*
 * Message-only exception that derives from BaseCommandException and adds no members of its own.
 */
using ElroRia.Moonshots.CoreNetwork;

namespace ElroRia.Moonshots.CoreNetwork
{    public class ServerConnectionException : BaseCommandException
    {
        #region Constructors

        public ServerConnectionException(string message) : base(message)
        {
        }

        #endregion
    }
}
