/*
 * Works like the all-slots variant but filtered: only building slot views whose current slot id
 * appears in _buildingSlots have their BoxColliders switched to _enable. A revert then switches
 * those same colliders to the opposite value, and the step ends right away.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Buildings.City;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/EnableBuildingSlot")]
	public class EnableBuildingSlotTutorialInstruction : TutorialInstruction {
		[SerializeField] private List<WodIdAsset> _buildingSlots;
		[SerializeField] private bool _enable = true;

		public override void Begin() {
			List<BuildingSlotView> buildingSlots = new List<BuildingSlotView>(FindObjectOfType<CitySceneView>().GetComponentsInChildren<BuildingSlotView>());
			List<BoxCollider> colliders = new List<BoxCollider>();
			for (int index = 0; index < buildingSlots.Count; index++) {
				var buildingSlotView = buildingSlots[index];
				// A slot matches when any asset in _buildingSlots has the same Id as the view's
				// CurrentSlotWod. Slots absent from the list are untouched, and an empty list
				// changes nothing.
				var insideList = _buildingSlots.Find(buildingSlot => buildingSlot.Id == buildingSlotView.CurrentSlotWod.Id) != null;
				if (insideList) {
					colliders.AddRange(buildingSlotView.GetComponents<BoxCollider>());
				}
			 }
			for (int index = 0; index < colliders.Count; index++) {
				var boxCollider = colliders[index];
				boxCollider.enabled = _enable;
			}
			AddRevertCallback(() => {
				for (int index = 0; index < colliders.Count; index++) {
					var boxCollider = colliders[index];
					boxCollider.enabled = !_enable;
				}
			});
			End();
		}
	}
}
