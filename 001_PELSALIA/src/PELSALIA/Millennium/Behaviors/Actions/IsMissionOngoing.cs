/*
 * Behavior tree condition that decides whether a mission of the configured type is in progress. A
 * task of the matching task type settles it as Success first. Otherwise, if there are no available
 * or ongoing missions at all, it fails. In every remaining case it uses the inverted result of the
 * handler's IsNoMissionOngoing.
 */
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Millenium.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Quests")]
    [TaskDescription("Indicates if a mission is already ongoing")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Quest.png")]
    public class IsMissionOngoing : Conditional
    {
        public SharedMissionType InputCurrentMissionType;

        private QuestMissionsHandler _missionsHandler;
        private MillenniumTaskSystem _taskSystem;

        public override void OnAwake()
        {
            _missionsHandler = Systems.Get<QuestsSystem>().QuestMissionsHandler;
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var missionType = InputCurrentMissionType.Value;
            var availableMissionCount = _missionsHandler.GetMissionsByTypeAndState(missionType, Com.Elroria.Millennium.Protobuf.Missions.MissionState.AVAILABLE).Count;
            var ongoingMissionsCount = _missionsHandler.GetMissionsByTypeAndState(missionType, Com.Elroria.Millennium.Protobuf.Missions.MissionState.ONGOING).Count;

            string expectedTaskType = _taskSystem.ConvertMissionTypeToTaskType(missionType);
            // A task for this mission type counts as ongoing whatever the mission states are,
            // which is why it is checked before the counts.
            if (_taskSystem.CountTasksForType(expectedTaskType) > 0)
            {
                return TaskStatus.Success;
            }

            if (availableMissionCount == 0 && ongoingMissionsCount == 0)
            {
                // No missions available => Something went wrong => No mission ongoing
                return TaskStatus.Failure;
            }

            // If IsNoMissionOngoing returns true, the result is Failure; if it returns false, the
            // result is Success.
            return _missionsHandler.IsNoMissionOngoing(missionType)
                ? TaskStatus.Failure
                : TaskStatus.Success;
        }
    }
}
