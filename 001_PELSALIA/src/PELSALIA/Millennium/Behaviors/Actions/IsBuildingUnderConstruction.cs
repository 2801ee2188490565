/*
 * Behavior tree condition that asks the building system whether a building with the configured
 * characteristic id is under construction, and maps the answer directly to Success or Failure. The
 * system is cached in OnAwake and queried on each tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Building")]
    [TaskDescription("Indicates if a building of given characteristics is already under construction")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
    public class IsBuildingUnderConstruction : Conditional
    {
        public SharedInt InputBuildingCharacteristicWodId;

        private BuildingSystem _buildingSystem;

        public override void OnAwake()
        {
            _buildingSystem = Systems.Get<BuildingSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            return _buildingSystem.IsBuildingUnderConstructionByCharacteristicId(InputBuildingCharacteristicWodId.Value)
                ? TaskStatus.Success 
                : TaskStatus.Failure;
        }
    }
}
