/*
 * Menu button that stays locked until the player owns any building sharing the characteristic of
 * the configured building wod; the check reruns on every IsLocked read.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Buildings;

namespace PELSALIA.Millennium
{
	public class BuildingDependantGameMenuButton : GameMenuButtonSerializable
	{
		public override bool IsLocked
		{
			get
			{
				MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
				var buildingWod = buildingSystem.GetBuildingWod(BuildingWodIdToOpen.Id);
				int buildingCharacteristics = buildingWod.CharacteristicId;

				var currentBuilding = buildingSystem.GetAnyBuildingOfCharacteristic(buildingCharacteristics);
				return currentBuilding == null;
			}
		}
	}
}
