/*
 * Loot widget for treasure. Potential rewards come from the prospecting metadata entry whose Id
 * matches the model's WodId, and each lootbox reward is filtered by its own total power. The
 * dialog opens with this widget's title key.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class TreasureLoot : LootBaseWidget
    {
        [SerializeField, NotNull]
        protected LocalizationKey TitleKey;

        [SerializeField, NotNull]
        private ProspectingMetadata _prospectingMetadata;


        protected override HashSet<int> GetPotentialRewards()
        {
            var rewards = new HashSet<int>();
            // Array.Find returns null when no entry matches, and the check below turns that into
            // an empty set.
            var levelsAndQualities = Array.Find(_prospectingMetadata.TreasureLevelsAndQualities, (TreasureLevelsAndQualityWod levelAndQuality) => levelAndQuality.Id == Model.WodId);
            if (levelsAndQualities != null)
            {
                for (int i = 0; i < levelsAndQualities.LootBoxRewards.Count; i += 1)
                {
                    var finalItemReward = levelsAndQualities.LootBoxRewards[i];
                    AddRewards(finalItemReward, finalItemReward.TotalPowerOfItems, ref rewards);
                }
            }
            return rewards;
        }

        protected override void ShowLootDialog(List<Quantity> receivedRewards, List<int> remainingRewards)
        {
            var lootParameters = new VeinLootDialogParameters().Set(receivedRewards, remainingRewards, TitleKey);
            EventsManager.SendEvent(new OpenDialog().Set(LootDialog.AssetName, lootParameters, true));
        }
    }
}
