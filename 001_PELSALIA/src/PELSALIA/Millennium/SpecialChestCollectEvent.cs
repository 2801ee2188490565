/*
 * Requests collection of one or more special chests. The single-id `Set` wraps the id in a new
 * one-element list, so listeners read a list either way.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SpecialChestCollectEvent : GameEvent
    {
        public List<long> SpecialChestIds { get; private set; }

        public SpecialChestCollectEvent Set(List<long> specialChestIds)
        {
            SpecialChestIds = specialChestIds;
            return this;
        }

        public SpecialChestCollectEvent Set(long specialChestId)
        {
            SpecialChestIds = new List<long>() { specialChestId };
            return this;
        }
    }
}
