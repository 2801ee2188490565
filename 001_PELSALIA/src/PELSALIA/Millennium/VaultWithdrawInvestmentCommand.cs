/*
 * Withdraws the vault investment with command 198 and no request fields. On success the changed
 * stats are published first, then a null-payload ServerVaultWithdrawnInvestmentEvent. On failure
 * an error dialog opens and a CommandException with MessageId is thrown. The mock path does
 * nothing.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using PELSALIA.Millennium.Server;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;

namespace PELSALIA.Millennium {
    public class VaultWithdrawInvestmentCommand : ClientServerCommand<
        VaultWithdrawInvestmentRequest, VaultWithdrawInvestmentResponse> {
        public VaultWithdrawInvestmentCommand() : base(198) {
        }

        public override void ProcessResponse(VaultWithdrawInvestmentResponse response) {
            if (response.Error == null) {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.ChangedStat.ToValueStatList()));
                EventsManager.SendEvent<ServerVaultWithdrawnInvestmentEvent>(null);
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
