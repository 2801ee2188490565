/*
 * Cheat command that asks the server to remove the shield of the player base with the given id. On
 * an error response it first opens an error dialog and then throws a CommandException carrying the
 * error and the message id.
 */
using Com.Elroria.Millennium.Protobuf.Base;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands.Cheats {
    public class RemovePlayerBaseShieldCheatCommand : ClientServerCommand<RemovePlayerBaseShieldCheatRequest, RemovePlayerBaseShieldCheatResponse> {
        public RemovePlayerBaseShieldCheatCommand(long baseId) : base((int)GameCommands.RemovePlayerBaseShieldCheat) {
            Request.BaseId = baseId;
        }

        public override void ProcessResponse(RemovePlayerBaseShieldCheatResponse response) {
            if (response.Error == null) {
                return;
            }

            CommandsUtils.OpenErrorDialog(response.Error!);
            
            throw new CommandException(response.Error, MessageId);
        }
    }
}
