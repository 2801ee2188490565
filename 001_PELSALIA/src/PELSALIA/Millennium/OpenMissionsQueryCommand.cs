/*
 * Asks the server for the open and finished daily and alliance mission counts and the time until
 * the next refresh. It forwards those five values in one ServerOpenMissionsUpdatedEvent. An error
 * reply opens no dialog and throws no exception.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Command used to request open missions information.
    /// </summary>
    public class OpenMissionsQueryCommand : ClientServerCommand<OpenMissionsQueryRequest, OpenMissionsQueryResponse>
    {
        #region Constructors

        public OpenMissionsQueryCommand()
            : base(177)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Parses the server response.
        /// </summary>
        /// <param name="response">The response from the server.</param>
        public override void ProcessResponse(OpenMissionsQueryResponse response)
        {
            if (response.Error == null)
            {
                // Argument order matters: seconds until refresh, open daily, open alliance,
                // finished alliance, finished daily; alliance comes before daily in the finished
                // pair.
                EventsManager.SendEvent<ServerOpenMissionsUpdatedEvent>(new ServerOpenMissionsUpdatedEvent().Set(response.SecondsUntilRefresh,response.OpenDailyMissions,response.OpenAllianceMissions,response.FinishedAllianceMissions,response.FinishedDailyMissions));
            }
        }

        public override void ProcessMockResponse()
        {           

            // The mock leaves both finished counts unset.
            var response = new OpenMissionsQueryResponse()
            {
                SecondsUntilRefresh = 60,
                OpenDailyMissions = 3,
                OpenAllianceMissions = 0

            };

            ProcessResponse(response);

        }

        #endregion Overrides
    }
}
