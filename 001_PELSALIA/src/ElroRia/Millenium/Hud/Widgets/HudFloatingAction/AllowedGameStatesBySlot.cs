/*
 * Serializable pairing of a floating action slot with the game states listed as not allowed for
 * it; the list starts empty.
 */
using PELSALIA.Millennium;
using System.Collections.Generic;

namespace ElroRia.Millenium.Hud.Widgets.HudFloatingAction
{
  [System.Serializable]
  public class AllowedGameStatesBySlot
  {
    public HudFloatingActionSlot HudFloatingActionSlot;
    public List<GameStateEnum> NotAllowedGameStates = new List<GameStateEnum>();
  }
}
