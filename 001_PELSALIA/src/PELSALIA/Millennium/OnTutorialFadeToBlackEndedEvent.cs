/*
 * Empty marker event; only its type carries meaning for listeners.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class OnTutorialFadeToBlackEndedEvent : GameEvent { }
}
