/*
 * Behavior-tree action that asks the building system how many buildings of one characteristic the
 * base has and stores that number. It has no failure path and always returns Success.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.Behaviors.Runtime;
	using ElroRia.Moonshots.Shared;

	[TaskCategory("PlayerBase/Building")]
	[TaskDescription("Counts the amount of buildings of a given characteristic already present in the base")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
	public class CountBuildingsOfCharacteristicTask : Action
	{
		public SharedInt InputBuildingCharacteristicWodId;
		public SharedInt OutputCompletedBuildingAmount;

		public override TaskStatus OnUpdate()
		{
			BuildingSystem buildingSystem = Systems.Get<BuildingSystem>();

			// An unknown characteristic id is passed through unchanged, and whatever count the
			// building system returns for it is written out.
			int completedBuildingCount = buildingSystem.CountAllBuildingsOfCharacteristic(this.InputBuildingCharacteristicWodId.Value);
			this.OutputCompletedBuildingAmount.SetValue(completedBuildingCount);
			return TaskStatus.Success;
		}
	}
}
