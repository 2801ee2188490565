/*
 * Asks the server to set the remaining time of the active vault investment, then applies the same
 * value on the client once the server accepts. The requested seconds are kept in a field because
 * the success handler writes that value into the local investment record and broadcasts the vault
 * state. It does not read a time back from the response. A server error opens an error dialog and
 * then throws.
 */
using PELSALIA.Millennium.Server;
using Com.Elroria.Millennium.Protobuf.Vault;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Network.Commands.Cheats
{
    public class VaultInvestmentTimeCheatCommand : ClientServerCommand<VaultInvestmentTimeCheatRequest, VaultInvestmentTimeCheatResponse>
    {
        /// <summary>
        /// This copy of the value sent is applied locally only after a successful response.
        /// </summary>
        private long _secondsLeft;

        public VaultInvestmentTimeCheatCommand(long secondsLeft) : base(200)
        {
            Request.SecondsLeft = secondsLeft;
            _secondsLeft = secondsLeft;
        }

        public override void ProcessResponse(VaultInvestmentTimeCheatResponse response)
        {
            if (response.Error == null)
            {
                // Now update our vault system
                VaultSystem vaultSystem = Systems.Get<VaultSystem>();

                VaultInvestmentData vaultInvestment = vaultSystem.ActiveInvestment;
                // With no active investment on the client, the server change is not mirrored and
                // no vault event is sent.
                if (vaultInvestment != null)
                {
                    vaultInvestment.InvestmentSecondsRemaining = _secondsLeft;

                    // Set up the vault data held on the server.
                    EventsManager.SendEvent(new ServerVaultUpdatedEvent().Set(vaultSystem.CurrentVaultLevel, vaultInvestment));
                }
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
