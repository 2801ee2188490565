/*
 * Keeps pack definitions from the game config in a dictionary keyed by pack id, hands them to the
 * consumable suggester together with the resource instant-buy mappings, and answers pack-specific
 * tooltip and comparison queries from that dictionary. GetCheapestResourcePackId chooses which
 * pack consumable to offer when the player needs a given amount of a resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    /// <summary>
    /// Handler for consumables from type pack.
    /// 
    /// Can be used from a store.
    /// 
    /// This consumable type has no event so the handler will only provide corresponding access to wods.
    /// </summary>
    public class ConsumablePackHandler : ConsumableHandler
    {
        Dictionary<int, PackWod> _packs;

        public override void SetGameConfig(ConsumablesMetadata config)
        {
            // Dictionary.Add throws on a duplicate pack id, so each id in config.Packs has to be
            // unique; each call rebuilds the whole dictionary.
            _packs = new Dictionary<int, PackWod>(config.Packs.Length);
            for (int i = 0; i < config.Packs.Length; i++)
            {
                var packWod = config.Packs[i];
                _packs.Add(packWod.Id, packWod);
            }

            // Runs after the dictionary is filled, because the suggester receives it.
            ConsumablesSystem.ConsumableSuggester.ProcessMapping(config.ResourceInstantBuyMappings, _packs);
        }
        public PackWod GetPackWod(int packId)
        {
            // A missing id leaves result at its default of null, which is returned.
            _packs.TryGetValue(packId, out PackWod result);
            return result;
        }

        /// <summary>
        /// Returns the id of the cheapest pack that satisfies the amountNeeded. If no pack is big enough it returns the biggest one.
        /// </summary>
        public int GetCheapestResourcePackId(int resourcePossessedId, double amountNeeded)
        {
            var config = ConsumablesSystem.ConsumablesMetadata;
            // The candidates are the consumable references listed in the instant-buy mapping whose
            // Id equals the resource id.
            var consumableReferences = Array.Find(config.ResourceInstantBuyMappings, item => item.Id == resourcePossessedId).ConsumableReferences;
            ConsumableWod cheapestValidPackWod = null, biggestAvailablePackWod = null;
            for (int i = 0; i < consumableReferences.Count; i++)
            {
                var consumableReference = consumableReferences[i];
                var currentPackWod = ConsumablesSystem.GetConsumableByWod(consumableReference.Id);
                var packWod = GetPackWod(currentPackWod.TargetContentWodId);
                
                // Uses a strict greater-than, so when several packs are equally large the earliest
                // reference stays the biggest.
                if (biggestAvailablePackWod == null || packWod.PrimaryEffect.Value > GetPackWod(biggestAvailablePackWod.TargetContentWodId).PrimaryEffect.Value) 
                    biggestAvailablePackWod = currentPackWod;

                // A pack qualifies when its primary effect value is at least amountNeeded, and it
                // replaces the current choice only when it is strictly cheaper. Example: needing
                // 500 with packs of 100 (cost 1), 1000 (cost 5) and 600 (cost 3), the 1000 pack
                // qualifies first, the 600 pack replaces it as cheaper, and the 100 pack never
                // qualifies.
                if (cheapestValidPackWod == null && packWod.PrimaryEffect.Value >= amountNeeded
                || cheapestValidPackWod != null && packWod.PrimaryEffect.Value >= amountNeeded 
                    && ConsumablesSystem.GetCost(currentPackWod.Id) < ConsumablesSystem.GetCost(cheapestValidPackWod.Id))
                    cheapestValidPackWod = currentPackWod;
            }

            // Returns a consumable id, not a pack id; the biggest pack is the fallback when none
            // reaches amountNeeded, so needing 5000 in the example above returns the 1000 pack.
            return cheapestValidPackWod != null ? cheapestValidPackWod.Id : biggestAvailablePackWod.Id;
        }

        public override ConsumableType Type => ConsumableType.Pack;

        protected override bool HasPrimaryEffectValue => true;

        /// <summary>
        /// Keyed by pack id, which is the consumable's TargetContentWodId; unknown ids fall back to
        /// the base value of 0.
        /// </summary>
        public override double GetPrimaryEffectValue(int consumableSpecificId) => _packs.TryGetValue(consumableSpecificId, out PackWod result) ? result.PrimaryEffect.Value : base.GetPrimaryEffectValue(consumableSpecificId);

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId) => _packs.TryGetValue(consumableSpecificId, out PackWod result) ? result.PrimaryEffect.Format() : base.GetPrimaryEffectLocaKey(consumableSpecificId);

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId, string section) => _packs.TryGetValue(consumableSpecificId, out PackWod result) ? result.Format(section) : base.GetPrimaryEffectLocaKey(consumableSpecificId, section);
        
        /// <summary>
        /// Gives the resource wod id that the pack's primary effect targets, or -1 from the base
        /// for an unknown pack.
        /// </summary>
        public override int GetCompareTargetContentId(int consumableSpecificId) => _packs.TryGetValue(consumableSpecificId, out PackWod result) ? result.PrimaryEffect.TargetResourceWodId : base.GetCompareTargetContentId(consumableSpecificId);
    }
}
