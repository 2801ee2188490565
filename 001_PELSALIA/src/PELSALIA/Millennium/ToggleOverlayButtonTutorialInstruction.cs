/*
 * Shows or hides the tutorial overlay by sending both asset flags in one event, then ends without
 * waiting.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{

    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ToggleOverlayButton")]
    public class ToggleOverlayButtonTutorialInstruction : TutorialInstruction
    {
        public bool ToggleOn;
        public bool OverlayOnly;

        public override void Begin()
        {
            // ToggleOn goes in first and OverlayOnly second.
            EventsManager.SendEvent(new ToggleTutorialOverlayEvent().Set(ToggleOn, OverlayOnly));
            End();
        }
    }
}
