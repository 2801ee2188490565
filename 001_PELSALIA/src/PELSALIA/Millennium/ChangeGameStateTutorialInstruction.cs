/*
 * Requests a switch to the configured game state and ends when a GameStateChangedEvent arrives,
 * whichever state that event reports.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ChangeGameState")]
    public class ChangeGameStateTutorialInstruction : TutorialInstruction
    {
        public GameStateEnum GameState;
        
        public override void Begin()
        {
            // Listening before sending means a change event raised during SendEvent is still
            // caught.
            EventsManager.AddListener<GameStateChangedEvent>(OnGameStateChangedEvent);
            EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameState));
        }

        private void OnGameStateChangedEvent(GameStateChangedEvent eventData)
        {
            EventsManager.RemoveListener<GameStateChangedEvent>(OnGameStateChangedEvent);
            End();
        }
    }
}
