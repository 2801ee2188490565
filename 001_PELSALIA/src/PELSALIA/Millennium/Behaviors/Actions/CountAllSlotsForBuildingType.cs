/*
 * Behavior-tree action that writes how many base slots exist for the slot type of a given building
 * characteristic. It fetches the building system on every update and fails when the characteristic
 * id is unknown. Otherwise it succeeds and outputs the slot count.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.Behaviors.Runtime;
	using ElroRia.Moonshots.Shared;

	[TaskCategory("PlayerBase/Building")]
	[TaskDescription("Counts all the slots a base contains for a given building characteristic (Upper or lower city)")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Building.png")]
	public class CountAllSlotsForBuildingType : Action
	{
		public SharedInt InputBuildingCharacteristicWodId;
		[Tooltip("Amount of slots present in either upper or lower city, depending on where the building can be built")]
		public SharedInt OutputSlotsOnCitySection;

		public override TaskStatus OnUpdate()
		{
			BuildingSystem buildingSystem = Systems.Get<BuildingSystem>();
			IBuildingCharacteristicWod characteristicWod = buildingSystem.GetCharacteristicWod_System(this.InputBuildingCharacteristicWodId.Value);

			if (characteristicWod == null)
			{
				return TaskStatus.Failure;
			}

			// The characteristic only supplies the slot type; the count is the number of ids the
			// building system lists for that type.
			int amountOfSlots = buildingSystem.GetAllSlotIdsForType(characteristicWod.SlotType).Count;
			this.OutputSlotsOnCitySection.SetValue(amountOfSlots);
			return TaskStatus.Success;
		}
	}
}
