/*
 * Finds the city building slot view whose current slot id equals _buildingSlot, sends a highlight
 * for its transform, and ends at once.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Buildings.City;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/HighlightBuildingSlot")]
	public class HighlightBuildingSlotTutorialInstruction : HighlightWorldObjectInstruction {
		[SerializeField] private WodIdAsset _buildingSlot;

		public override void Begin() {
			List<BuildingSlotView> buildingSlots = new List<BuildingSlotView>(FindObjectOfType<CitySceneView>().GetComponentsInChildren<BuildingSlotView>());
			// List.Find returns null when no slot matches, so the slot must exist in the city
			// scene before this step runs.
			BuildingSlotView targetSlotView = buildingSlots.Find(buildingSlotView => buildingSlotView.CurrentSlotWod.Id == _buildingSlot.Id);
			ShowHighlight(targetSlotView.transform);
			End();
		}
	}
}
