/*
 * Event carrying a long count of seconds in SecondsUntilStabilized; Set assigns it and returns the
 * event for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ChangeBaseStabilizeTimeCheatEvent : GameEvent
    {
        public long SecondsUntilStabilized { get; private set; }
        
        public ChangeBaseStabilizeTimeCheatEvent Set(long secondsUntilStabilized)
        {
            SecondsUntilStabilized = secondsUntilStabilized;
            return this;
        }
    }
}
