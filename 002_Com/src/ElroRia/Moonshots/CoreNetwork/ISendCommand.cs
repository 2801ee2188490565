/*
 * Sends an IClientServerCommand and returns an IPromise for its outcome.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.CoreNetwork
{
    public interface ISendCommand
    {
        IPromise SendCommand(IClientServerCommand command);
    }
}
