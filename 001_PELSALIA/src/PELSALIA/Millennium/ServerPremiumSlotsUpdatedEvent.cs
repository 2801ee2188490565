/*
 * Event reporting unlocked premium slots, either as a list or as a single id.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class ServerPremiumSlotsUpdatedEvent : ElroRia.Moonshots.Shared.GameEvent
    {
        public bool ShouldUseList { get;  set; }
        public List<int> UnlockedPremiumSlotWodIds { get; private set; }
        public int UnlockedPremiumSlotWodId { get; private set; }

        /// <summary>
        /// Each overload sets ShouldUseList to say which payload is valid and leaves the other
        /// payload unchanged. ShouldUseList also has a public setter.
        /// </summary>
        public ServerPremiumSlotsUpdatedEvent Set(List<int> unlockedPremiumSlotWodIds)
        {
            ShouldUseList = true;
            UnlockedPremiumSlotWodIds = unlockedPremiumSlotWodIds;
            return this;
        }

        public ServerPremiumSlotsUpdatedEvent Set(int unlockedPremiumSlotWodId)
        {
            ShouldUseList = false;
            UnlockedPremiumSlotWodId = unlockedPremiumSlotWodId;
            return this;
        }
    }
}
