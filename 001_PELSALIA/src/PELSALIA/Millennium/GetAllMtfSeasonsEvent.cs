/*
 * Event with no payload; listeners react to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetAllMtfSeasonsEvent : GameEvent
    {
    }
}
