/*
 * Loot widget for a mercenary base. Potential rewards come from the base that the world map finds
 * by the model's WodId, and each final reward is filtered by its own total power. The loot dialog
 * opens with this widget's title key.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MercenaryBaseLoot : LootBaseWidget
    {
        [SerializeField]
        protected LocalizationKey TitleKey;

        private WorldMapSystem _worldMapSystem;


        protected override void Awake()
        {
            base.Awake();
            _worldMapSystem = Systems.Get<WorldMapSystem>();
        }

        protected override HashSet<int> GetPotentialRewards()
        {
            var rewards = new HashSet<int>();
            // When no base matches, the set stays empty: no potential icons and an empty remaining
            // list in the dialog.
            var mercBase = _worldMapSystem.WorldMapHelper.FindMercBaseWithWodId(Model.WodId);
            if (mercBase != null)
            {
                for (int i = 0; i < mercBase.FinalItemRewards.Count; i += 1)
                {
                    var finalItemReward = mercBase.FinalItemRewards[i];
                    AddRewards(finalItemReward, finalItemReward.TotalPowerOfItems, ref rewards);
                }
            }
            return rewards;
        }

        protected override void ShowLootDialog(List<Quantity> receivedRewards, List<int> remainingRewards)
        {
            // Passes TitleKey so the dialog shows this title; a null key still falls back to the
            // dialog's default.
            var lootParameters = new VeinLootDialogParameters().Set(receivedRewards, remainingRewards, TitleKey);
            EventsManager.SendEvent(new OpenDialog().Set(LootDialog.AssetName, lootParameters, true));
        }
    }
}
