/*
 * Asks the server to skip the remaining time of a mission, sending the consumables, the
 * hard-currency flag and the purchase-and-use flag passed in. On success it raises a
 * ServerMissionTimeSkippedEvent with the updated mission and its type. It then raises an inventory
 * update and a stats update, each only when that list is not null. An error reply opens the error
 * dialog and throws a CommandException.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Command used to Time skip a mission.
    /// </summary>
    public class MissionTimeSkipCommand : ClientServerCommand<MissionTimeSkipRequest, MissionTimeSkipResponse>
    {
        #region Constructors

        public MissionTimeSkipCommand(long missionId, List<QuantityItemWod> consumables, bool useHardCurrency, bool purchaseAndUse) : base(178)
        {
            Request.Id = (missionId);
            // A null list is passed on as null rather than converted, so callers may leave out
            // consumables.
            Request.ConsumablesToUse = consumables != null ? QuantityItemWod.ToProtobufQuantity(consumables) : null;
            Request.PurchaseAndUse = purchaseAndUse;
            Request.UseHardCurrency = useHardCurrency;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Parses the server response.
        /// </summary>
        /// <param name="response">The response from the server.</param>
        public override void ProcessResponse(MissionTimeSkipResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerMissionTimeSkippedEvent>(new ServerMissionTimeSkippedEvent().Set(response.Mission.Type, response.Mission));
                // Only null is tested here, so an empty but non-null item list still raises an
                // inventory update.
                if (response.ItemList != null)
                {
                    EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.ItemList));
                }

                // As with the items, an empty but non-null stat list still raises a stats update.
                if (response.StatList != null)
                {
                    EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                }
            }
            else
            {
                ElroRia.Millenium.Network.Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        /// <summary>
        /// The mock mission is already Finished with 30 of its 600 seconds left, and the reply goes
        /// through ProcessResponse as a server reply would.
        /// </summary>
        public override void ProcessMockResponse()
        {
            var response = new MissionTimeSkipResponse()
            {
                Mission = new MissionData()
                {
                    Duration = 600,
                    Id = 1,
                    Quality = 4,
                    SecondsRemaining = 30,
                    Type = MissionType.Daily,
                    State = MissionState.Finished,
                    RewardList = new List<Quantity>()
                    {
                        new Quantity()
                        {
                            WodId = 100202,
                            Amount = 100
                        },
                        new Quantity()
                        {
                            WodId = 100202,
                            Amount = 300
                        }
                    }
                }
            };
            
            ProcessResponse(response);
        }

        #endregion
    }
}
