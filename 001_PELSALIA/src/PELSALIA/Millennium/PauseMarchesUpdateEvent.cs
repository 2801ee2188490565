/*
 * Event carrying one Pause flag; Set stores it and returns itself.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class PauseMarchesUpdateEvent : GameEvent
  {
    public bool Pause;

    public PauseMarchesUpdateEvent Set(bool pause)
    {
      Pause = pause;
      return this;
    }
  }
}
