/*
 * Behavior tree condition that succeeds when the quest missions handler reports at least one
 * mission of the configured type in the AVAILABLE state, and fails otherwise. The handler is
 * looked up once in OnAwake and queried again on every OnUpdate, so the result follows mission
 * state changes between ticks.
 */
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Quests")]
    [TaskDescription("Indicates if there are any missions available which can be started")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Quest.png")]
    public class HasMissionsAvailable : Conditional
    {
        public SharedMissionType InputCurrentMissionType;

        private QuestMissionsHandler _missionsHandler;

        public override void OnAwake()
        {
            _missionsHandler = Systems.Get<QuestsSystem>().QuestMissionsHandler;
        }

        public override TaskStatus OnUpdate()
        {
            var missionType = InputCurrentMissionType.Value;
            // Only AVAILABLE missions are counted here; ongoing missions and missions in other
            // states are ignored.
            var availableMissions = _missionsHandler.GetMissionsByTypeAndState(missionType, Com.Elroria.Millennium.Protobuf.Missions.MissionState.AVAILABLE);

            return availableMissions.Count > 0 ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
