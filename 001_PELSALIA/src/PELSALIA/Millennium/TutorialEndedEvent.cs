/*
 * Sent by Tutorial.End with no payload when a tutorial finishes.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class TutorialEndedEvent : GameEvent
    {
    }
}
