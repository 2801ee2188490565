/*
 * A scriptable game event that holds the active game state. Every call to Set first sends the
 * daily quest query event and then stores the new state.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Hud;
using ElroRia.Millenium.Quest.Handlers;

public class GameStateChangedEvent : ScriptableGameEvent
{
  [SerializeField]
  private GameStateEnum _activeGameState;

  public GameStateEnum ActiveGameState => _activeGameState;

  public GameStateChangedEvent Set(GameStateEnum activeGameState)
  {
    QuestDailyQuestHandler.SendQueryQuestEvent();
    _activeGameState = activeGameState;
    return this;
  }
}
