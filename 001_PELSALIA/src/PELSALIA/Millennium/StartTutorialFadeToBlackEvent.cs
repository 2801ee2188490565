/*
 * Data-less event; listeners react to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class StartTutorialFadeToBlackEvent : GameEvent
    {
    }
}
