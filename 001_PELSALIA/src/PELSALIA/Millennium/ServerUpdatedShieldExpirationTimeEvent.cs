/*
 * Carries the shield expiration time, either as an absolute time or worked out from a count of
 * remaining seconds.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ServerUpdatedShieldExpirationTimeEvent : GameEvent
    {
        public DateTime ShieldExpirationTime { get; private set; }
        public ServerUpdatedShieldExpirationTimeEvent Set(DateTime shieldExpirationTime)
        {
            ShieldExpirationTime = shieldExpirationTime;
            return this;
        }

        /// <summary>
        /// Converts to local time from now: 90 gives DateTime.Now plus 90 seconds, and 0 or a
        /// negative value gives DateTime.Now itself.
        /// </summary>
        public ServerUpdatedShieldExpirationTimeEvent SetSecondsUntilExpired(long secondsRemainingUntilExpire)
        {
            ShieldExpirationTime = secondsRemainingUntilExpire > 0 ?
                DateTime.Now.AddSeconds(secondsRemainingUntilExpire) :
                DateTime.Now;
            return this;
        }
    }
}
