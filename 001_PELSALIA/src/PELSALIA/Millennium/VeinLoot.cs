/*
 * Loot widget for a vein. The model's WodId selects a level-and-quality entry in the prospecting
 * metadata, which links by id to a level record and a quality record. Level rewards are filtered
 * with power scaled by the quality's modifier, while trigger-point materials use their own
 * unscaled power. All matching ids go into one set.
 */
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class VeinLoot : LootBaseWidget
    {
        [SerializeField, NotNull]
        private ProspectingMetadata _prospectingMetadata;


        protected override HashSet<int> GetPotentialRewards()
        {
            var rewards = new HashSet<int>();
            var levelsAndQualities = Array.Find(_prospectingMetadata.VeinLevelsAndQualities, (VeinLevelAndQualityWod levelAndQuality) => levelAndQuality.Id == Model.WodId);
            if (levelsAndQualities != null)
            {
                var levelCharacteristics = Array.Find(_prospectingMetadata.VeinLevelCharacteristics, (VeinLevelCharacteristics characteristics) => characteristics.Id == levelsAndQualities.LevelWodID);
                var qualityCharacteristics = Array.Find(_prospectingMetadata.VeinQualityCharacteristics, (VeinQualityCharacteristics characteristics) => characteristics.Id == levelsAndQualities.QualityWodID);
                for (int i = 0; i < levelCharacteristics.FinalItemRewards.Count; i += 1)
                {
                    var finalItemReward = levelCharacteristics.FinalItemRewards[i];
                    // Example: a total power of 100 with a modifier of 1.5 gives 150, which must
                    // then fit the item's power window in AddRewards.
                    var power = finalItemReward.TotalPowerOfItems * qualityCharacteristics.LootBoxPowerModifier;
                    AddRewards(finalItemReward, power, ref rewards);
                }
                for (int i = 0; i < levelsAndQualities.MaterialItemsFromTriggerPoints.Count; i += 1)
                {
                    var finalItemReward = levelsAndQualities.MaterialItemsFromTriggerPoints[i];
                    // Trigger-point materials are filtered without the quality modifier.
                    AddRewards(finalItemReward, finalItemReward.TotalPowerOfItems, ref rewards);
                }
            }
            return rewards;
        }
    }
}
