/*
 * Switches the Collider on each RegionSection in the scene to _enable. It registers a revert that
 * applies the opposite value to the same sections, then ends immediately.
 */
using System.Collections.Generic;
using ElroRia.Millenium.WorldMap.View;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/EnableFreeTileColliders")]
	public class EnableFreeTileCollidersTutorialInstruction : TutorialInstruction {
		/// <summary>
		/// Has no initializer, so an asset left unset disables the colliders.
		/// </summary>
		[SerializeField] private bool _enable;

		public override void Begin() {
			// FindObjectsOfType returns only active objects, so sections activated later are not
			// changed or reverted.
			List<RegionSection> regionSections = new List<RegionSection>(FindObjectsOfType<RegionSection>());

			for (int index = 0; index < regionSections.Count; index++) {
				var regionSection = regionSections[index];
				regionSection.GetComponent<Collider>().enabled = _enable;
			}

			AddRevertCallback(() => {
				for (int index = 0; index < regionSections.Count; index++) {
					var regionSection = regionSections[index];
					regionSection.GetComponent<Collider>().enabled = !_enable;
				}
			});
			End();
		}
	}
}
