/*
 * For each configured marker index, starts a coroutine on the UpdatesSystem. The coroutine waits
 * until that prospecting marker has a GameObject, then sets its Collider to _enable. End is called
 * right after the coroutines start, so the collider change can land frames after the step is done.
 * No revert is registered.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.Scripts.WorldMap.Prospecting;
using ElroRia.Millenium.WorldMap.View;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/EnableProspectingMarker")]
	public class EnableProspectingMarkerTutorialInstruction : TutorialInstruction {
		[SerializeField] private bool _enable;
		[SerializeField] private List<int> _indexes;

		public override void Begin() {
			List<ScanGridObjectManager.Marker> markers = Systems.Get<ProspectingSystem>().ProspectingScanGridObjectManager.Markers;
			UpdatesSystem updatesSystem = Systems.Get<UpdatesSystem>();

			for (int i = 0; i < _indexes.Count; i++) {
				int index = _indexes[i];
				// Each value in _indexes must be a valid position in Markers, or the access throws
				// before End.
				updatesSystem.StartCoroutine(DisableColliderWhenSpawned(markers[index]));
			}

			End();
		}

		private System.Collections.IEnumerator DisableColliderWhenSpawned(ScanGridObjectManager.Marker marker) {
			// Checks once per frame, with no limit.
			while (marker.GameObject == null) {
				yield return null;
			}
			marker.GameObject.GetComponent<Collider>().enabled = _enable;
		}
	}
}
