/*
 * Payload-free event; its type is the only information it carries.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MtfRankingsUpdateNecessaryEvent : GameEvent
    {
    }
}
