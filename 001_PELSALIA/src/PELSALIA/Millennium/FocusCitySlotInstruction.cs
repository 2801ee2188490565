/*
 * Sends a FocusCitySlotEvent built from the configured slot id and ends the step at once. It does
 * not wait for any listener to finish focusing.
 */
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/FocusCitySlot")]
	public class FocusCitySlotInstruction : TutorialInstruction {
		[SerializeField, NotNull]
		private WodIdAsset _slotWodIdToFocus;

		public override void Begin() {
			FocusCitySlotEvent focusCitySlotEvent = new FocusCitySlotEvent().BySlotId(_slotWodIdToFocus.Id);
			EventsManager.SendEvent<FocusCitySlotEvent>(focusCitySlotEvent);
			End();
		}
	}
}
