/*
 * Waits for the player to open a given screen. It ends immediately if there is no
 * ScreenWithTabsManager or if the screen is already active. Otherwise it listens for
 * BeforeScreenActivateEvent. On a match it unsubscribes and ends two frames later, through a
 * coroutine on UpdatesSystem.
 */
using ElroRia.Moonshots.Shared;
using System.Collections;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerOpenScreen")]
    public class PlayerOpenScreenTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private AssetReference _screen;

        public override void Begin()
        {
            var screenManager = Object.FindObjectOfType<ScreenWithTabsManager>();
            if (screenManager != null && !screenManager.IsScreenActive(_screen.AssetName))
            {
                EventsManager.AddListener<BeforeScreenActivateEvent>(OnBeforeScreenActivateEvent, this);
            }
            else
            {
                End();
            }
        }

        private void OnBeforeScreenActivateEvent(BeforeScreenActivateEvent eventData)
        {
            // Events for other screens are ignored and keep the listener registered.
            if (eventData.Screen.Id == _screen.AssetName)
            {
                EventsManager.RemoveListener<BeforeScreenActivateEvent>(OnBeforeScreenActivateEvent);
                var updatesSystem = Systems.Get<UpdatesSystem>();
                // The event fires before activation, so End is deferred past two end-of-frame
                // waits to let the activation take place before the step finishes.
                updatesSystem.StartCoroutine(EndDelayed());
            }
        }

        private System.Collections.IEnumerator EndDelayed()
        {
            yield return WAIT_FOR_END_OF_FRAME;
            yield return WAIT_FOR_END_OF_FRAME;
            End();
        }

        /// <summary>
        /// One cached instance is yielded twice instead of allocating a new one for each wait.
        /// </summary>
        private static readonly WaitForEndOfFrame WAIT_FOR_END_OF_FRAME = new WaitForEndOfFrame();
    }
}
