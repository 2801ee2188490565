/*
 * Starts a vault investment of a given amount under a chosen InvestmentOption, sent as command
 * 197. On success it publishes the changed stats and then ServerVaultStartedInvestmentEvent with
 * the investment the server returned. Errors open a dialog and throw. The mock path does nothing.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using PELSALIA.Millennium.Server;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;


namespace PELSALIA.Millennium {
    public class VaultStartInvestmentCommand : ClientServerCommand<VaultStartInvestmentRequest, VaultStartInvestmentResponse> {
        public VaultStartInvestmentCommand(int investmentAmount, InvestmentOption investmentOption) : base(197) {
            // The amount is sent as given; no range check is made here, so zero or negative values
            // reach the server unchanged.
            Request.InvestmentAmount = investmentAmount;
            Request.Option = investmentOption;
        }

        public override void ProcessResponse(VaultStartInvestmentResponse response) {
            if (response.Error == null) {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.ChangedStat.ToValueStatList()));
                EventsManager.SendEvent(new ServerVaultStartedInvestmentEvent().Set(response.VaultInvestment));
            }
            else {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse() {
        }
    }
}
