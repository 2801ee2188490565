/*
 * Payload-free game events that switch BadgeSystem's enabled flag off or on.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Events
{
    public class DisableUiBadgesEvent : GameEvent
    {
        
    }

    public class EnableUiBadgesEvent : GameEvent
    {
        
    }
}
