using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Buildings
{
	/// <summary>
	/// The scene's settings for the building system: the ids of the buildings the game treats
	/// apart, the notifications of a building task and the reward icons. Awake registers it as
	/// the MillenniumBuildingSystem helper.
	/// </summary>
	public class BuildingSystemHelper : MonoBehaviour
	{
		[SerializeField] public WodIdAsset RadarCharacteristicId;
		[SerializeField] public WodIdAsset RadarLevel1Id;
		[SerializeField] public WodIdAsset MiningRigCharacteristicId;
		[SerializeField] public WodIdAsset LaboratoryCharacteristicId;
		[SerializeField] public WodIdAsset TrainingGroundsCharacteristicId;
		[SerializeField] public WodIdAsset EmbassyCharacteristicId;
		[SerializeField] public WodIdAsset FenceCharacteristicId;
		[SerializeField] public WodIdAsset FenceLevel1Id;
		[SerializeField] public WodIdAsset WarRoomCharacteristicId;
		[SerializeField] public WodIdAsset HospitalCharacteristicId;

		[SerializeField] public WodIdAsset NotificationBuildingConstruction;
		[SerializeField] public WodIdAsset NotificationBuildingUpgrade;
		[SerializeField] public WodIdAsset NotificationBuildingCancelled;

		[SerializeField] public WodIdAsset RewardExperienceId;
		[SerializeField] public Sprite RewardExperienceIcon;
		[SerializeField] public WodIdAsset RewardMightId;
		[SerializeField] public Sprite RewardMightIcon;
		[SerializeField] public Sprite RewardDefaultIcon;

		[SerializeField] public LocalizationKey BuildingLevelRequirementsLoKey;

		public void Awake()
		{
			Systems.Get<MillenniumBuildingSystem>().Helper = this;
		}
	}
}
