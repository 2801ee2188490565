/*
 * Fetches deployment stats for one base by id and raises ServerDeploymentInfoUpdateEvent with
 * them. On a server error it first opens an error dialog and then throws a CommandException, so
 * the dialog is shown even when a caller catches the exception.
 */
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class DeploymentInfoCommand : ClientServerCommand<DeploymentInfoRequest, DeploymentInfoResponse>
    {
        public DeploymentInfoCommand(long baseId)
            : base((int)CommandId.DeploymentInfo)
        {
            Request.BaseId = baseId;
        }

        public override void ProcessResponse(DeploymentInfoResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerDeploymentInfoUpdateEvent().Set(response.Stats));
            }
            else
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
