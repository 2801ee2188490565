/*
 * Conditional that asks the quest missions handler for missions of the input type in the
 * Collectable state and succeeds when that list is non-empty.
 */
using BehaviorDesigner.Runtime.Tasks;
using Com.Elroria.Millennium.Protobuf.Missions;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Quests")]
    [TaskDescription("Indicates if there are any missions available which can be collected")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Quest.png")]
    public class HasCollectableMission : Conditional
    {
        public SharedMissionType InputCurrentMissionType;

        private QuestMissionsHandler _missionsHandler;

        public override void OnAwake()
        {
            // The handler is fetched once on awake and reused on every update.
            _missionsHandler = Systems.Get<QuestsSystem>().QuestMissionsHandler;
        }

        public override TaskStatus OnUpdate()
        {
            MissionType missionType = InputCurrentMissionType.Value;

            List<MissionData> missionsByTypeAndState = _missionsHandler.GetMissionsByTypeAndState(missionType, MissionState.Collectable);

            // An empty list means no mission of this type can be collected, which gives Failure.
            return (missionsByTypeAndState.Count > 0) ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
