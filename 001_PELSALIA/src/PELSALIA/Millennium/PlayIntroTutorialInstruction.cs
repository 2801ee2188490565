/*
 * Starts the scene's TutorialIntroManager and stays active until TutorialIntroCompletedEvent
 * arrives. If the scene has no manager, it ends immediately.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayIntro")]
    public class PlayIntroTutorialInstruction : TutorialInstruction
    {
        private TutorialIntroManager _introManager;

        public override void Begin()
        {
            // The listener is added before StartIntro so that a completion raised during that call
            // is still caught. Both exit paths remove it.
            EventsManager.AddListener<TutorialIntroCompletedEvent>(OnTutorialIntroCompletedEvent);
            _introManager = Object.FindObjectOfType<TutorialIntroManager>();
            // Without a manager there is no intro to finish, so the listener is removed again and
            // the step ends.
            if (_introManager == null)
            {
                EventsManager.RemoveListener<TutorialIntroCompletedEvent>(OnTutorialIntroCompletedEvent);
                End();
                return;
            }
            _introManager.StartIntro();
        }

        private void OnTutorialIntroCompletedEvent(TutorialIntroCompletedEvent eventData)
        {
            EventsManager.RemoveListener<TutorialIntroCompletedEvent>(OnTutorialIntroCompletedEvent);
            End();
        }
    }
}
