/*
 * Behavior-tree action that looks up the building for the input level id and writes its next-level
 * id to OutputNextBuildingLevelWodId, failing when no next level can be found.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Building")]
    [TaskDescription("Gets the next level of the given building level WodId and writes it back. Will fail when invalid Wod Id or no next building level available")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
    public class GetNextBuildingLevelTask : Action
    {
        public SharedInt InputBuildingLevelWodId;

        public SharedInt OutputNextBuildingLevelWodId;

        private BuildingSystem _buildingSystem;

        public override void OnAwake()
        {
            _buildingSystem = Systems.Get<BuildingSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            int buildingLevelWodId = InputBuildingLevelWodId.Value;
            IBuildingWod currentBuilding = _buildingSystem.GetBuildingWod(buildingLevelWodId);
            // An unknown id, which gives a null building, and a building whose NextLevelWodId is
            // -1 both collapse to -1 here, so one check below covers both failure cases.
            int nextBuildingLevel = currentBuilding?.NextLevelWodId ?? -1;

            if (nextBuildingLevel == -1)
            {
                return TaskStatus.Failure;
            }

            OutputNextBuildingLevelWodId.SetValue(nextBuildingLevel);
            return TaskStatus.Success;
        }
    }
}
