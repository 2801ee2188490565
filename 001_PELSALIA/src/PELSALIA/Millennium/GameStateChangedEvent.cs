using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class GameStateChangedEvent : GameEvent
    {
        [SerializeField]
        private GameStateEnum _activeGameState;

        public GameStateEnum ActiveGameState => _activeGameState;

        /// <summary>
        /// Returns this so the event can be filled and sent in one expression.
        /// </summary>
        public GameStateChangedEvent Set(GameStateEnum activeGameState)
        {
            _activeGameState = activeGameState;
            return this;
        }
    }
}
