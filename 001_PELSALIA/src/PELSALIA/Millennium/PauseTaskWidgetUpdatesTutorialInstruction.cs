/*
 * Sends PauseTaskWidgetUpdateEvent carrying the public Pause flag and ends at once. No revert
 * callback is added.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PauseTaskWidgetsUpdates")]
    public class PauseTaskWidgetUpdatesTutorialInstruction : TutorialInstruction
    {
        public bool Pause;

        public override void Begin()
        {
            EventsManager.SendEvent(new PauseTaskWidgetUpdateEvent().Set(Pause));
            End();
        }
    }
}
