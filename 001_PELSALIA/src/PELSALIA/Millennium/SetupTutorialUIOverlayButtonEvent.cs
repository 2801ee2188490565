/*
 * Event pairing a UI Button with a callback Action; Set assigns both public fields and returns the
 * same instance for chaining.
 */
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
  public class SetupTutorialUIOverlayButtonEvent : GameEvent
  {
    public Button ButtonToSimulate;
    public Action ButtonClicked;

    public SetupTutorialUIOverlayButtonEvent Set(Button button, Action callback)
    {
      ButtonToSimulate = button;
      ButtonClicked = callback;
      return this;
    }
  }
}
