/*
 * Bridges client vault GameEvents to server commands: AddListeners subscribes one handler per
 * request event, and each handler sends the matching command, copying amount and option only for a
 * start request. RemoveListeners drops every subscription registered through Listeners().
 */
using UnityEngine;
using ElroRia.Millenium.Network;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class VaultNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            this.Listeners()
                .Add<VaultStartInvestmentEvent>(OnVaultStartInvestmentEvent)
                .Add<VaultCollectInvestmentEvent>(OnVaultCollectInvestmentEvent)
                .Add<VaultQueryEvent>(OnVaultQueryEvent)
                .Add<VaultWithdrawInvestmentEvent>(OnVaultWithdrawInvestmentEvent)
                ;
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnVaultStartInvestmentEvent(VaultStartInvestmentEvent eventData)
        {
            SendCommand(new VaultStartInvestmentCommand(eventData.InvestmentAmount, eventData.InvestmentOption));
        }
        private void OnVaultCollectInvestmentEvent(VaultCollectInvestmentEvent eventData)
        {
            // Collect, query and withdraw requests carry no data, so their commands are built with
            // no arguments.
            SendCommand(new VaultCollectInvestmentCommand());
        }
        private void OnVaultQueryEvent(VaultQueryEvent eventData)
        {
            SendCommand(new VaultQueryCommand());
        }
        private void OnVaultWithdrawInvestmentEvent(VaultWithdrawInvestmentEvent eventData)
        {
            SendCommand(new VaultWithdrawInvestmentCommand());
        }
    }
}
