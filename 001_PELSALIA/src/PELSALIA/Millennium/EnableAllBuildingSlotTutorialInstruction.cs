/*
 * Sets the enabled flag of each BoxCollider on the city's building slot views to _enable. It then
 * registers a revert that sets those colliders to the opposite value, and ends at once.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Buildings.City;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/EnableAllBuildingSlot")]
	public class EnableAllBuildingSlotTutorialInstruction : TutorialInstruction {
		[SerializeField] private bool _enable = true;

		public override void Begin() {
			List<BuildingSlotView> buildingSlots = new List<BuildingSlotView>(FindObjectOfType<CitySceneView>().GetComponentsInChildren<BuildingSlotView>());
			List<BoxCollider> colliders = new List<BoxCollider>();
			for (int index = 0; index < buildingSlots.Count; index++) {
				var buildingSlotView = buildingSlots[index];
				// GetComponents reads only the slot view's own object, so colliders on its child
				// objects are left alone.
				colliders.AddRange(buildingSlotView.GetComponents<BoxCollider>());
			 }
			for (int index = 0; index < colliders.Count; index++) {
				var boxCollider = colliders[index];
				boxCollider.enabled = _enable;
			}
			// The revert writes !_enable rather than restoring each collider's earlier state, and
			// it acts on the same captured list.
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
