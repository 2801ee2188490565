/*
 * Asks the server to start the mission with the given id and forwards the mission data from the
 * reply in a ServerStartedMissionQueryEvent. An error opens the error dialog and throws a
 * CommandException. In mock mode a canned mission is built and passed through ProcessResponse, so
 * the same event fires without a server.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Command used to start a mission.
    /// </summary>
    public class StartMissionQueryCommand : ClientServerCommand<StartMissionQueryRequest, StartMissionQueryResponse>
    {
        #region Constructors

        public StartMissionQueryCommand(long missionId) : base(179)
        {
            Request.Id = (missionId);
        }

        #endregion

        #region Overrides

        public override void ProcessResponse(StartMissionQueryResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerStartedMissionQueryEvent>(new ServerStartedMissionQueryEvent().Set(response.Mission));
            }
            else
            {
                ElroRia.Millenium.Network.Utils.CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            // The mock mission has id 1 and the same Duration, Quality and rewards as the Racing
            // Daily mission with id 1 in the MissionsQueryCommand mock. Here, though, its State is
            // Finished while SecondsRemaining still equals the 600-second Duration.
            // MissionTimeSkipCommand's mock uses the same mission with 30 seconds left.
            var response = new StartMissionQueryResponse()
            {
                Mission = new MissionData()
                {
                    Duration = 600,
                    Id = 1,
                    Quality = 4,
                    SecondsRemaining = 600,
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
