/*
 * Asks the server to refresh the missions of one type, sending the consumable WodId and the
 * purchase-and-use flag along. On success it raises the refreshed mission list for that type. It
 * then raises an inventory update only when the consumables list is not null, followed by a stats
 * update. An error opens the error dialog and throws a CommandException.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Command used to refresh a mission type.
    /// </summary>
    public class RefreshMissionTypeCommand : ClientServerCommand<RefreshMissionTypeRequest, RefreshMissionTypeResponse>
    {
        #region Constructors

        public RefreshMissionTypeCommand(MissionType missionType, int consumableWodId, bool purchaseAndUse) : base(181)
        {
            Request.Type = (missionType);
            Request.ConsumableWodId = consumableWodId;
            Request.PurchaseAndUse = purchaseAndUse;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Parses the server response.
        /// </summary>
        /// <param name="response">The response from the server.</param>
        public override void ProcessResponse(RefreshMissionTypeResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerRefreshedMissionsQueryEvent>(
                        new ServerRefreshedMissionsQueryEvent().Set(response.Type, response.MissionList));

                if (response.ConsumablesList != null)
                    EventsManager.SendEvent<ServerInventoryUpdatedEvent>(
                            new ServerInventoryUpdatedEvent().Set(response.ConsumablesList));
                
                // Unlike the inventory update, this one has no null check and runs for every
                // successful reply.
                EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            
            }
            else
            {
                ElroRia.Millenium.Network.Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// Empty, so in mock mode no reply is processed and none of the events fire.
        /// </summary>
        public override void ProcessMockResponse()
        {
        }

        #endregion
    }
}
