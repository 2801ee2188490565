/*
 * Event carrying an Action and a TutorialRevertMode; Set fills both and returns the same instance
 * for chaining.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
  public class AddTutorialRevertEvent : GameEvent
  {
    public Action Action { get; private set; }
    public TutorialRevertMode RevertMode { get; private set; }

    public AddTutorialRevertEvent Set(Action action, TutorialRevertMode revertMode)
    {
      this.Action = action;
      this.RevertMode = revertMode;
      return this;
    }
  }
}
