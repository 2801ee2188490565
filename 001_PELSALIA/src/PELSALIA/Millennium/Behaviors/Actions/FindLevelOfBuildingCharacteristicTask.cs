/*
 * Behavior-tree action that asks BuildingSystem for the building id matching a characteristic id
 * and a level number, writes it to OutputBuildingLevelWodId, and fails when the lookup returns -1.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Building")]
    [TaskDescription("Finds the given level of a building given a characteristic")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
    public class FindLevelOfBuildingCharacteristicTask : Action
    {
        public SharedInt InputBuildingCharacteristicWodId;
        /// <summary>
        /// Defaults to level 1 when the graph sets no other value.
        /// </summary>
        public SharedInt InputBuildingLevel = 1;

        public SharedInt OutputBuildingLevelWodId;

        private BuildingSystem _buildingSystem;

        public override void OnAwake()
        {
            _buildingSystem = Systems.Get<BuildingSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            int buildingWodId = _buildingSystem.GetBuildingLevelWodId(InputBuildingCharacteristicWodId.Value, InputBuildingLevel.Value);

            // -1 is the not-found result; on failure the output keeps its previous value.
            if (buildingWodId == -1)
            {
                return TaskStatus.Failure;
            }

            OutputBuildingLevelWodId.SetValue(buildingWodId);
            return TaskStatus.Success;
        }
    }
}
