/*
 * Waits until a GameStateChangedEvent reports the configured game state, then unsubscribes and
 * ends.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerChangeGameState")]
    public class PlayerChangeGameStateTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private GameStateEnum _gameState;

        public override void Begin()
        {
            EventsManager.AddListener<GameStateChangedEvent>(OnChangeGameStateEvent, this);
        }

        void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // Events for other states are ignored and the listener stays. Begin never checks the
            // current state, so only a later change event completes the step.
            if (eventData.ActiveGameState == _gameState)
            {
                EventsManager.RemoveListener<GameStateChangedEvent>(OnChangeGameStateEvent);
                End();
            }
        }
    }
}
