/*
 * Game event with no payload; its type alone carries the meaning.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class OpenMissionsQueryEvent : GameEvent
    {
    }
}
