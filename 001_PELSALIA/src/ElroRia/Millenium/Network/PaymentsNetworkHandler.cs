/*
 * Answers an offers-available query event by sending the matching server command.
 */
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Payments.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network
{
    public class PaymentsNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            this.Listeners().Add<OffersAvailableQueryEvent>(OnOffersAvailableQueryEvent);
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }
        
        private void OnOffersAvailableQueryEvent(OffersAvailableQueryEvent eventData)
        {
            // The event's contents are not read, and each query sends a new command with no
            // arguments.
            SendCommand(new OffersAvailableQueryCommand());
        }
    }
}
