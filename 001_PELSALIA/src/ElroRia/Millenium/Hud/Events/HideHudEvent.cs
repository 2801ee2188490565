/*
 * A game event that asks for the HUD to be hidden. It carries an animation flag and a completion
 * callback, which Set assigns together.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.Hud.Events
{
  public class HideHudEvent : GameEvent
  {
    public bool Animate { get; private set; }
    public Action OnComplete { get; private set; }

    public HideHudEvent Set(Action onComplete, bool animate)
    {
      Animate = animate;
      OnComplete = onComplete;
      return this;
    }
  }
}
