/*
 * Starts its assistance the first time the game reports an actual change into the state configured
 * in the inspector. Every other state change is ignored.
 */
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [RequireComponent(typeof(EventHandler))]
    public class GameStateActuallyChangedAssistanceTrigger : AssistanceTrigger
    {
        [SerializeField]
        private GameStateEnum _expectedGameState;

        protected override void AddListeners()
        {
            this.Listeners().Add<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent);
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void OnGameStateActuallyChangedEvent(GameStateActuallyChangedEvent eventData)
        {
            // Any other state leaves the trigger listening.
            if (eventData.ActiveGameState == _expectedGameState)
            {
                OpenContainerAndWaitForDeath();
            }
        }
    }
}
