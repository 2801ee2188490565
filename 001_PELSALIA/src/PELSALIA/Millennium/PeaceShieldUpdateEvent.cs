/*
 * Event carrying one public flag that says whether the peace shield is active.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class PeaceShieldUpdateEvent : GameEvent
    {
        public bool IsActive;
    }
}
