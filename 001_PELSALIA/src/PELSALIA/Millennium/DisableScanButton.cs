/*
 * Disables the scan button through an event, registers a revert that re-enables it, and ends at
 * once.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/DisableScanButton")]
	public class DisableScanButton : TutorialInstruction
	{
		public override void Begin()
		{
			EventsManager.SendEvent(new EnableOrDisableScanButtonEvent().Set(false));
			AddRevertCallback(() =>
				EventsManager.SendEvent(new EnableOrDisableScanButtonEvent().Set(true)));
			End();
		}
	}
}
