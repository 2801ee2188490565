/*
 * Asks the server for the missions of one type and broadcasts the reply's type, mission list and
 * seconds until refresh in a ServerMissionsUpdatedEvent. The requested type is also kept on the
 * command. Mock mode uses it to build a canned list for that type and feeds the list through
 * ProcessResponse, the same path a server reply takes. An error reply opens no dialog and throws
 * no exception.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Command used to request missions.
    /// </summary>
    public class MissionsQueryCommand : ClientServerCommand<MissionsQueryRequest, MissionsQueryResponse>
    {
        /// <summary>
        /// Set once in the constructor and read only by ProcessMockResponse, both to pick the
        /// canned missions and as the Type of the mock reply.
        /// </summary>
        private MissionType _missionTypeMockResponse;

        #region Constructors

        public MissionsQueryCommand(MissionType missionType)
            : base(176)
        {
            Request.Type = (missionType);
            _missionTypeMockResponse = missionType;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Parses the server response.
        /// </summary>
        /// <param name="response">The response from the server.</param>
        public override void ProcessResponse(MissionsQueryResponse response)
        {
            // Unlike the collect, skip and start mission commands, an error here opens no dialog
            // and throws nothing.
            if (response.Error == null)
            {
                EventsManager.SendEvent<ServerMissionsUpdatedEvent>(new ServerMissionsUpdatedEvent().Set(response.Type, response.MissionList, response.SecondsUntilRefresh));
            }
        }

        public override void ProcessMockResponse()
        {
            // Starts empty; a type with no case below leaves it empty, and the mock reply then
            // carries no missions.
            List<MissionData> missionList = new List<MissionData>();

            switch (_missionTypeMockResponse)
            {
                // Three missions: two Racing and one Finished with 30 seconds left. The first
                // carries Type Premium and the other two Type Daily, while the reply's Type is
                // still Alliance.
                case MissionType.Alliance:
                    missionList.Add(new MissionData()
                    {
                        Duration = 300,
                        Id = 0,
                        Quality = 2,
                        SecondsRemaining = 300,
                        Type = MissionType.Premium,
                        State = MissionState.Racing,
                        RewardList = new List<Quantity>()
                        {
                            new Quantity()
                            {
                                // Every reward in these mocks uses the same WodId and differs only
                                // in Amount.
                                WodId = 100202,
                                Amount = 300
                            },
                            new Quantity()
                            {
                                WodId = 100202,
                                Amount = 400
                            }
                        }
                    });

                    //Mission 2: Not finished
                    missionList.Add(new MissionData()
                    {
                        Duration = 600,
                        Id = 1,
                        Quality = 4,
                        SecondsRemaining = 600,
                        Type = MissionType.Daily,
                        State = MissionState.Racing,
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
                    });

                    //Mission 3: finished 
                    missionList.Add(new MissionData()
                    {
                        Duration = 500,
                        Id = 2,
                        Quality = 2,
                        SecondsRemaining = 30,
                        Type = MissionType.Daily,
                        State = MissionState.Finished,
                        RewardList = new List<Quantity>()
                        {
                            new Quantity()
                            {
                                WodId = 100202,
                                Amount = 300
                            }
                        }
                    });
                    break;

                // A single Racing mission whose SecondsRemaining equals its Duration of 300.
                case MissionType.Premium:
                    // Premium Mission 1:
                    missionList.Add(new MissionData()
                    {
                        Duration = 300,
                        Id = 0,
                        Quality = 2,
                        SecondsRemaining = 300,
                        Type = MissionType.Premium,
                        State = MissionState.Racing,
                        RewardList = new List<Quantity>()
                        {
                            new Quantity()
                            {
                                WodId = 100202,
                                Amount = 300
                            },
                            new Quantity()
                            {
                                WodId = 100202,
                                Amount = 400
                            }
                        }
                    });
                    break;

                // The same two Daily missions as the last two Alliance entries, except that the
                // finished one, id 2, has 280 seconds left instead of 30. Id 2 is the mission that
                // CollectMissionCommand's mock collects.
                case MissionType.Daily:
                   
            // These Add calls are indented differently but still sit inside the Daily case, before
            // its break.
            missionList.Add(new MissionData()
            {
                Duration = 600,
                Id = 1,
                Quality = 4,
                SecondsRemaining = 600,
                Type = MissionType.Daily,
                State = MissionState.Racing,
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
            });

            missionList.Add(new MissionData()
            {
                Duration = 500,
                Id = 2,
                Quality = 2,
                SecondsRemaining = 280,
                Type = MissionType.Daily,
                State = MissionState.Finished,
                RewardList = new List<Quantity>()
                {
                    new Quantity()
                    {
                        WodId = 100202,
                        Amount = 300
                    }
                }
            });
                   
                    break;

            }
            

            // Error is not set, so the mock takes the success branch. A SecondsUntilRefresh of 60
            // matches the OpenMissionsQueryCommand mock.
            var response = new MissionsQueryResponse()
            {
                MissionList = missionList,
                Type = _missionTypeMockResponse,
                SecondsUntilRefresh = 60,
            };

            ProcessResponse(response);
        }

        #endregion
    }
}
