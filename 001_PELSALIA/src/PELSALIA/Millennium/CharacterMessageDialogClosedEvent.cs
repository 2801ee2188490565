/*
 * Marker event without data; listeners react to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class CharacterMessageDialogClosedEvent : GameEvent 
  {
  }
}
