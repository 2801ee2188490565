/*
 * A game event carrying a visibility flag for the right-side floating actions; Set returns the
 * event for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Events
{
  public class SetVisibleRightFloatingActionsEvent : GameEvent
  {
    public bool Visible { get; private set; }

    public SetVisibleRightFloatingActionsEvent Set(bool visible)
    {
      Visible = visible;
      return this;
    }
  }
}
