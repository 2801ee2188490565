/*
 * Shows or hides the HUD, animated or not, and ends only when the HUD event calls
 * OnAnimateComplete back.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ChangeHudVisibility")]
    public class ChangeHudVisibilityTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private bool _visibility;

        [SerializeField]
        private bool _animate;

        public override void Begin()
        {
            base.Begin();
            // The revert callback sends the opposite event with the same animate flag and the same
            // completion callback.
            if (_visibility)
            {
                EventsManager.SendEvent(new ShowHudEvent().Set(OnAnimateComplete, _animate));
                AddRevertCallback(() => EventsManager.SendEvent(new HideHudEvent().Set(OnAnimateComplete, _animate)));
            }
            else
            {
                EventsManager.SendEvent(new HideHudEvent().Set(OnAnimateComplete, _animate));
                AddRevertCallback(() => EventsManager.SendEvent(new ShowHudEvent().Set(OnAnimateComplete, _animate)));
            }
        }

        /// <summary>
        /// End is deferred to this callback, so the step blocks until the HUD reports that it has
        /// finished.
        /// </summary>
        private void OnAnimateComplete()
        {
            End();
        }
    }
}
