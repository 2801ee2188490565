using ElroRia.Millenium.Quest.Handlers;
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
        /// Returns this so the event can be filled and sent in one expression. Every state change
        /// also sends the quest query.
        /// </summary>
        public GameStateChangedEvent Set(GameStateEnum activeGameState)
        {
            QuestDailyQuestHandler.SendQueryQuestEvent();
            _activeGameState = activeGameState;
            return this;
        }
    }
}
