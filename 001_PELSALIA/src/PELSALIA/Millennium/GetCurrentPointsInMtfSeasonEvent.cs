/*
 * Event with no data; listeners respond to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetCurrentPointsInMtfSeasonEvent : GameEvent
    {
    }
}
