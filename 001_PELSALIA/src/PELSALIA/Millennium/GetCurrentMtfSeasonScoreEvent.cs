/*
 * Payload-free event whose type alone is what listeners receive.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetCurrentMtfSeasonScoreEvent : GameEvent
    {
    }
}
