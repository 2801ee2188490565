/*
 * Event with a single Pause flag; Set assigns it and returns itself.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class PauseTaskWidgetUpdateEvent : GameEvent
  {
    public bool Pause;

    public PauseTaskWidgetUpdateEvent Set(bool pause)
    {
      Pause = pause;
      return this;
    }
  }
}
