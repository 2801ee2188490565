/*
 * Highlights the displayed vehicle of the march tracked under MarchId and ends immediately.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/HighlightMarch")]
	public class HighlightMarchTutorialInstruction : HighlightWorldObjectInstruction {
		[SerializeField]
		private WodIdAsset MarchId;

		public override void Begin() {
			IMarchDisplayTracker marchDisplayTracker = Systems.Get<MarchSystem>().MarchDisplayManager.MarchDisplayTracker;
			// The trackable is used without a null check, so the march display must already exist
			// when this step begins.
			MarchDisplayVehicleMove marchDisplayVehicleMove =
				marchDisplayTracker.GetTrackable<MarchDisplayVehicleMove>(MarchId.Id);
			ShowHighlight(marchDisplayVehicleMove.VehicleComponent.Transform);
			End();
		}
	}
}
