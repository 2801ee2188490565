/*
 * Highlights the prospecting marker at position _index in the scan grid's marker list and ends
 * immediately.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.Scripts.WorldMap.Prospecting;
using ElroRia.Millenium.WorldMap.View;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/HighlightProspectingMarker")]
	public class HighlightProspectingMarkerTutorialInstruction : HighlightWorldObjectInstruction {
		[SerializeField] private int _index;

		public override void Begin() {
			List<ScanGridObjectManager.Marker> markers = Systems.Get<ProspectingSystem>().ProspectingScanGridObjectManager.Markers;
			// This does not wait for the marker to spawn. Its GameObject must already exist, and
			// _index must lie within the list.
			ShowHighlight(markers[_index].GameObject.transform);
			End();
		}
	}
}
