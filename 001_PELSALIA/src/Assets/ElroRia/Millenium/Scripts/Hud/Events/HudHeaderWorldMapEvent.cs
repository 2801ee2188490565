/*
 * An empty game event type with no data; receivers react to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Hud.Events
{
  public class HudHeaderWorldMapEvent : GameEvent
  {

  }
}
