/*
 * Payload-free event sent when a quest request falls back to GoTo.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GuideNotImplementedEvent : GameEvent { }
}
