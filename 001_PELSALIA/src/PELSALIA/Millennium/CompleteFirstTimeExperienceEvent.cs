/*
 * Data-free marker event; subscribers respond to its type only.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class CompleteFirstTimeExperienceEvent : GameEvent { }
}
