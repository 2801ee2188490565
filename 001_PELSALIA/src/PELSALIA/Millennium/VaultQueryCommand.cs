/*
 * Queries the vault with command 196 and, on success, raises ServerVaultUpdatedEvent with the
 * vault level and the current investment. Errors open a dialog and throw a CommandException with
 * MessageId. The mock path does nothing.
 */
using Com.Elroria.Millennium.Protobuf.Vault;
using PELSALIA.Millennium.Server;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class VaultQueryCommand : ClientServerCommand<VaultQueryRequest, VaultQueryResponse> {
        public VaultQueryCommand() : base(196) {
        }

        public override void ProcessResponse(VaultQueryResponse response) {
            if (response.Error == null) {
                EventsManager.SendEvent(new ServerVaultUpdatedEvent().Set(response.VaultLevel, response.VaultInvestment));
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
