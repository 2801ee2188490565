/*
 * Looks up the world-map object view at the configured tile, sets its Collider enabled flag to
 * _enable, and ends at once. No revert is registered, so the change stays.
 */
using ElroRia.Millenium.WorldMap;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/EnableWorldMapObject")]
	public class EnableWorldMapObjectTutorialInstruction : TutorialInstruction {
		[SerializeField] private SerializableTilePosition position;
		[SerializeField] private bool _enable;

		public override void Begin() {
			WorldMapObjectView objectView = FindObjectOfType<WorldMapVisualizer>().GetWorldMapObjectView(position.X, position.Y);
			objectView.GetComponent<Collider>().enabled = _enable;
			End();
		}
	}
}
