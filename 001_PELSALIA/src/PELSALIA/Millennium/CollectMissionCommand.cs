/*
 * Asks the server to collect the mission with the given id. On success it raises a
 * ServerCollectedMissionEvent with the id and type from the reply. It then raises stats and
 * consumable inventory updates only when those lists hold at least one entry. An error opens the
 * error dialog and throws a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Command used for Collect a mission.
    /// </summary>
    public class CollectMissionCommand : ClientServerCommand<CollectMissionRequest, CollectMissionResponse>
    {
        #region Constructors

        public CollectMissionCommand(long missionId) : base(180)
        {
            Request.Id = (missionId);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Parses the server response.
        /// </summary>
        /// <param name="response">The response from the server.</param>
        public override void ProcessResponse(CollectMissionResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerCollectedMissionEvent>(new ServerCollectedMissionEvent().Set(response.Id, response.Type));
                // A null or empty stat list raises no stats event; the null test comes first, so
                // Count is never read on null.
                if (response.StatList != null && response.StatList.Count > 0)
                    EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                
                if(response.ConsumableInventory != null && response.ConsumableInventory.Count > 0)
                    EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.ConsumableInventory));
            }
            else
            {
                ElroRia.Millenium.Network.Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// The mock reply names the Daily mission with id 2, which the Daily mock in
        /// MissionsQueryCommand lists as finished. It goes through ProcessResponse just as a server
        /// reply does.
        /// </summary>
        public override void ProcessMockResponse()
        {
            CollectMissionResponse response = new CollectMissionResponse()
            {
                Type = MissionType.Daily,
                Id = 2
            };

            ProcessResponse(response);
        }

        #endregion
    }
}
