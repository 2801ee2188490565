/*
 * Conditional that checks whether any building of the input characteristic exists. If one does, it
 * picks the slot holding the most or the least upgraded building of that kind, then writes the
 * building id in that slot and the slot id to the two outputs. On failure both outputs keep their
 * previous values.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Building")]
    [TaskDescription("Searches for a specific building characteristic, if found, it saves it into the output slot id")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
    public class HasBuildingCharacteristic : Conditional
    {
        public SharedInt InputBuildingCharacteristicWodId;
        
        public SelectBuildingType InputSelectBuildingType;

        public SharedInt OutputSlotIdWhereBuildingWasFound;
        public SharedInt OutputFoundBuildingLevelWodId;

        private BuildingSystem _buildingSystem;

        public override void OnAwake()
        {
            _buildingSystem = Systems.Get<BuildingSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            int inputBuildingCharacteristicWodId = InputBuildingCharacteristicWodId.Value;
            // The building found here only supplies the id passed to the slot lookup; the slot
            // search decides which instance is reported.
            IBuildingWod buildingOfCharacteristic = _buildingSystem.GetAnyBuildingOfCharacteristic(inputBuildingCharacteristicWodId);

            if (buildingOfCharacteristic != null)
            {
                int slotWithSelectedType = GetBuildingSlotWithSelectionType(buildingOfCharacteristic);

                // A slot id of zero or below is treated as no slot found.
                if (slotWithSelectedType > 0)
                {
                    // The output id is read from the chosen slot, not taken from the building
                    // found above.
                    int buildingId = _buildingSystem.GetBuildingId(slotWithSelectedType);

                    OutputFoundBuildingLevelWodId.SetValue(buildingId);
                    OutputSlotIdWhereBuildingWasFound.SetValue(slotWithSelectedType);

                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }

        private int GetBuildingSlotWithSelectionType(IItemWod buildingWod)
        {
            // Any selection other than ByHighestLevel, including ByLowestLevel, uses the
            // least-upgraded slot.
            if (InputSelectBuildingType == SelectBuildingType.ByHighestLevel)
            {
                return _buildingSystem.GetBuildingSlotWithMostUpgradedBuilding(buildingWod.Id);
            }
            
            return _buildingSystem.GetBuildingSlotWithLeastUpgradedBuilding(buildingWod.Id);
        }

        public enum SelectBuildingType
        {
            ByHighestLevel,
            ByLowestLevel
        }
    }
}
