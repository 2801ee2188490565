/*
 * Collects the vault investment with command 199 and no request fields. On success the changed
 * stats are published first, then a null-payload ServerVaultCollectedInvestmentEvent. On failure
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
    public class VaultCollectInvestmentCommand : ClientServerCommand<VaultCollectInvestmentRequest, VaultCollectInvestmentResponse> {
        public VaultCollectInvestmentCommand() : base(199) {
        }

        public override void ProcessResponse(VaultCollectInvestmentResponse response) {
            if (response.Error == null) {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.ChangedStat.ToValueStatList()));
                EventsManager.SendEvent<ServerVaultCollectedInvestmentEvent>(null);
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
