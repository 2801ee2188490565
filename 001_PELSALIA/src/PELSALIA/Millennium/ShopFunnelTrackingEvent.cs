/*
 * Event with a shop step and an optional parameter; an omitted parameter is empty, so the tracked
 * step name is the step alone.
 */
using ElroRia.Moonshots.Millenium.Tracking;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class ShopFunnelTrackingEvent : GameEvent
  {
    public ShopStep ShopStep { get; private set; }
    public string Parameter { get; private set; }

    public ShopFunnelTrackingEvent(ShopStep shopStep, string parameter = "")
    {
      ShopStep = shopStep;
      Parameter = parameter;
    }
  }
}
