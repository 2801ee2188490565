/*
 * Event carrying a ShopClickSource fixed at construction; the tracking system's shop-click handler
 * reads it.
 */
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class ShopClickTrackingEvent : GameEvent
  {
    public ShopClickSource Source { get; private set; }

    public ShopClickTrackingEvent(ShopClickSource source)
    {
      this.Source = source;
    }

  }
}
