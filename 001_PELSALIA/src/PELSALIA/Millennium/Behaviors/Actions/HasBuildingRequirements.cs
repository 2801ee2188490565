/*
 * Conditional that succeeds when a building level can be started. Its requirements must be met,
 * and unless InputInstantOnly is true its costs must also be met and at least one building queue
 * must be free. The checks run in that order, and the first unmet one returns Failure.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Millenium.Tasks;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Building")]
    [TaskDescription("Indicates if all requirements of a given building level are fulfilled. Supports checking only requirements for instant build")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
    public class HasBuildingRequirements : Conditional
    {
        public SharedInt InputBuildingLevelWodId;
        /// <summary>
        /// When true, only the requirements are checked; costs and queue availability are skipped.
        /// </summary>
        public SharedBool InputInstantOnly;

        private BuildingSystem _buildingSystem;
        private MillenniumTaskSystem _taskSystem;
        
        public override void OnAwake()
        {
            _buildingSystem = Systems.Get<BuildingSystem>();
            _taskSystem = Systems.Get<MillenniumTaskSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            int buildingLevelWodId = InputBuildingLevelWodId.Value;

            List<IActualRequirementWod> requirements = _buildingSystem.GetBuildingRequirements(buildingLevelWodId);
            if (!RequirementCheckerUtils.AreRequirementsMet(requirements))
            {
                return TaskStatus.Failure;
            }

            if (!InputInstantOnly.Value)
            {
                List<IQuantityItemWod> costs = _buildingSystem.GetBuildingCosts(buildingLevelWodId);

                if (!RequirementCheckerUtils.AreCostsMet(costs))
                {
                    return TaskStatus.Failure;
                }

                // Only an exact count of zero fails this check.
                int numAvailableBuildingQueues = _taskSystem.CountAvailableQueuesForType("BUILDING");
                if (numAvailableBuildingQueues == 0)
                {
                    return TaskStatus.Failure;
                }
            }

            return TaskStatus.Success;
        }
    }
}
