using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Command used for Completing a mission.
    /// </summary>
    public class CompleteMissionCommand : ClientServerCommand<CompleteMissionRequest, CompleteMissionResponse>
    {
        #region Constructors

        public CompleteMissionCommand(long missionId) : base(204)
        {
            Request.Id = (missionId);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Parses the server response.
        /// </summary>
        /// <param name="response">The response from the server.</param>
        public override void ProcessResponse(CompleteMissionResponse response)
        {
            // On success nothing is raised. An error opens the error dialog and fails the command.
            if (response.Error == null)
            {

            }
            else
            {
                ElroRia.Millenium.Network.Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            // A default response has no Error set, so the success branch runs.
            var response = new CompleteMissionResponse();

            ProcessResponse(response);
        }

        #endregion
    }
}
