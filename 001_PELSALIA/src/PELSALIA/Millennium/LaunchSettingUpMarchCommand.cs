/*
 * Sends a cheat request that launches a march still setting up, by march id. Success raises no
 * event; the only handling is on error, where a dialog opens and a CommandException is thrown.
 */
using Com.Elroria.Millennium.Protobuf.Marches.Rallies;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class LaunchSettingUpMarchCommand : ClientServerCommand<LaunchSettingUpMarchCheatRequest, LaunchSettingUpMarchCheatResponse>
    {
        public LaunchSettingUpMarchCommand(long marchId)
            : base((int)CommandId.LaunchSettingUpMarchCheat)
        {
            Request.MarchId = marchId;
        }

        public override void ProcessResponse(LaunchSettingUpMarchCheatResponse response)
        {
            if (response.Error != null)
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException();
        }
    }
}
