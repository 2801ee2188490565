/*
 * Marker event with no payload; listeners key off its type.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class RemoveTutorialHighlightEvent : GameEvent {}
}
