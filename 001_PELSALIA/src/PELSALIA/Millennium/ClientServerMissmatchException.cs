/*
 * Exception that is also an IGameEvent, so one instance can be thrown or sent as an event.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ClientServerMissmatchException : BaseCommandException, IGameEvent
    {
        public ClientServerMissmatchException(string message) : base(message)
        {
        }
    }
}
