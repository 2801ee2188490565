/*
 * Highlights the world-map object at a configured tile, waiting for its view to exist if needed.
 * Begin only starts a coroutine. End is reached only after the view is found and highlighted.
 */
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;
using WaitForSeconds = UnityEngine.WaitForSeconds;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/HighlightWorldMapObject")]
	public class HighlightWorldMapObjectTutorialInstruction : HighlightWorldObjectInstruction {
		
		private const float WAIT_TO_FIND_CORRECT_TARGET = 0.25f;
		
		/// <summary>
		/// FormerlySerializedAs makes assets saved under the old ObjectTilePosition name load into
		/// this field.
		/// </summary>
		[SerializeField, FormerlySerializedAs("ObjectTilePosition")]
		private SerializableTilePosition _objectTilePosition;

		public override void Begin() {
			UpdatesSystem updatesSystem = Systems.Get<UpdatesSystem>();
			updatesSystem.StartCoroutine(FindElementOnMap());
		}

		private System.Collections.IEnumerator FindElementOnMap() {
			WorldMapVisualizer visualizer = FindObjectOfType<WorldMapVisualizer>();
			WorldMapObjectView objectView = visualizer.GetWorldMapObjectView(_objectTilePosition.X, _objectTilePosition.Y);
			// If the view is missing, the lookup repeats every 0.25 s with no limit. If the view
			// is found on the first try, no yield runs, so the highlight and End happen within
			// Begin's StartCoroutine call.
			if (objectView == null) {
				WaitForSeconds waitForSeconds = new WaitForSeconds(WAIT_TO_FIND_CORRECT_TARGET);
				int attempts = 1;
				while (objectView == null) {
					attempts++;
					yield return waitForSeconds;
					objectView = visualizer.GetWorldMapObjectView(_objectTilePosition.X, _objectTilePosition.Y);
				}
			}
			
			OnElementFoundOnMap(objectView);
		}
		
		private void OnElementFoundOnMap(WorldMapObjectView objectView) {
			// The highlight uses the view's GetTransformToHighlight rather than the view's own
			// transform.
			ShowHighlight(objectView.GetTransformToHighlight());
			End();
		}
	}
}
