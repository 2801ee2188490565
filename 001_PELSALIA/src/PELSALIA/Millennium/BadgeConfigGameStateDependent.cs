/*
 * Badge base that tracks the active game state from ChangeGameStateEvent and exposes whether it
 * differs from a configured forbidden state. Its own CheckForChanges does nothing, so subclasses
 * compute and report the value.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class BadgeConfigGameStateDependent : BadgeConfigBase
    {
        [SerializeField] private GameStateEnum _forbiddenGameState = default;
        [SerializeField] private bool _isGameStateDependent = true;
        
        private GameStateEnum _currentGameState;
        
        /// <summary>
        /// True when the dependency is switched off or the current state is not the forbidden one.
        /// Before any state event arrives, the current state is the enum default.
        /// </summary>
        protected bool IsNotGamestate => !_isGameStateDependent || _currentGameState != _forbiddenGameState;
        
        public override void AddListeners()
        {
            base.AddListeners();
            EventsManager.AddListener<ChangeGameStateEvent>(OnChangeGameStateEvent);
        }

        public override void RemoveListeners()
        {
            EventsManager.RemoveListener<ChangeGameStateEvent>(OnChangeGameStateEvent);
            base.RemoveListeners();
        }

        public override void CheckForChanges()
        {
        }

        private void OnChangeGameStateEvent(ChangeGameStateEvent eventData)
        {
            _currentGameState = eventData.ActiveGameState;
            CheckForChanges();
        }
    }
}
