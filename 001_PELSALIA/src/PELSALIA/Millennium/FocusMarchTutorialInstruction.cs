/*
 * Finds the displayed march vehicle tracked under MarchId and sends a WorldMapCameraFollowEvent
 * for its vehicle component. The step ends straight after sending.
 */
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/FocusMarch")]
	public class FocusMarchTutorialInstruction : TutorialInstruction {
		[SerializeField]
		private WodIdAsset MarchId;

		public override void Begin() {
			IMarchDisplayTracker marchDisplayTracker = Systems.Get<MarchSystem>().MarchDisplayManager.MarchDisplayTracker;

			MarchDisplayVehicleMove marchDisplayVehicleMove =
				marchDisplayTracker.GetTrackable<MarchDisplayVehicleMove>(MarchId.Id);
			IMarchVehicleComponent vehicleComponent = marchDisplayVehicleMove.VehicleComponent;
			EventsManager.SendEvent<WorldMapCameraFollowEvent>(new WorldMapCameraFollowEvent().Set(vehicleComponent));
			End();
		}
	}
}
