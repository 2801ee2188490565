/*
 * Payload-free event; its arrival alone triggers shop-loaded tracking.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class ShopLoadedTrackingEvent : GameEvent
  {
    
  }
}
