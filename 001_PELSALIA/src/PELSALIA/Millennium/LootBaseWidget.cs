/*
 * Shows a row of reward icons for a loot source and a "more" button that opens a loot dialog
 * listing the full contents. InitializeData either builds potential rewards from the item ids that
 * GetPotentialRewards returns, or uses the rewards actually looted in the model. Subclasses fill
 * GetPotentialRewards through AddRewards, which filters the lootbox config by power. The rewards
 * are then ordered with the consumables system's cost comparison, and the icon and button content
 * is spawned. The received list is kept so that OnMorePressed can drop those ids from the
 * potential set and pass both lists to ShowLootDialog.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    public class LootBaseWidget : Widget<LootBaseParameters>
    {
        /// <summary>
        /// A MinPower or MaxPower of -1 in the config leaves that side of the power window
        /// unbounded.
        /// </summary>
        private const int UNDEFINED_POWER = -1;
        /// <summary>
        /// Counts above 3 give the "more" button a "+N" label, where N = count - 3, and remove its
        /// icon. Counts above 99 use RewardsCountMoreKey instead.
        /// </summary>
        private const int REWARDS_MAX_COUNT = 3;
        private const int REWARDS_MAX_COUNT_MORE = 99;

        [FormerlySerializedAs("VeinLootDialog")]
        [SerializeField]
        protected AssetReference LootDialog;

        [SerializeField, SlotConstrain(typeof(ConsumableIconEntry))]
        protected List<SlotContent> LootIcons;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent LootMore;

        [SerializeField, NotNull]
        protected LocalizationKey RewardsCountMoreKey;

        [SerializeField, NotNull]
        protected LootboxMetadata Config;

        private ConsumablesSystem _consumablesSystem;

        /// <summary>
        /// Set only when real loot is shown. It stays null in potential mode, is cleared on
        /// Dispose, and is read by OnMorePressed.
        /// </summary>
        private List<Quantity> _receivedRewards;
        private Sprite _lootMoreSprite;


        protected override void Awake()
        {
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            // The button's icon is cached before InitializeData may set it to null on the shared
            // parameters, so a later initialization with three or fewer rewards can put it back.
            _lootMoreSprite = LootMore.Parameters.Icon;

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            var promises = new List<IPromise>();

            List<Quantity> rewards;
            if (Model.ShowPotentialLoot)
            {
                rewards = new List<Quantity>();
                var potentialRewards = GetPotentialRewards();
                foreach (var reward in potentialRewards)
                {
                    // Potential rewards carry only an id; Amount stays at its default.
                    rewards.Add(new Quantity { WodId = reward });
                }
            }
            else
            {
                rewards = _receivedRewards = GetReceivedRewards();
            }

            // The comparer passes the second item first, which reverses whatever order
            // CompareCostsBetween returns. It applies to both branches, even though received
            // rewards already come cost-ordered.
            rewards.Sort((Quantity consumable1, Quantity consumable2) => _consumablesSystem.CompareCostsBetween(consumable2.WodId, consumable1.WodId));

            // Icons fill only the slots that exist. With 5 rewards and 3 slots, the last 2 get no
            // icon and show up only in the button label.
            for (int i = 0; i < rewards.Count && i < LootIcons.Count; i += 1)
            {
                var reward = rewards[i];
                var rewardParameters = new ItemParameters().Set(reward.WodId);
                promises.Add(SpawnContentInLayout(LootIcons[i], rewardParameters));
            }

            var rewardsText = string.Empty;
            // Example: 5 rewards give "+2", 120 rewards give the localized text, and 2 rewards
            // give an empty label.
            if (rewards.Count > REWARDS_MAX_COUNT_MORE)
            {
                rewardsText = RewardsCountMoreKey.Text();
            }
            else if (rewards.Count > REWARDS_MAX_COUNT)
            {
                rewardsText = "+" + (rewards.Count - REWARDS_MAX_COUNT);
            }
            LootMore.Parameters.LocalizedText = rewardsText;
            LootMore.Parameters.Action = OnMorePressed;
            // With more than three rewards the label takes the place of the icon; otherwise the
            // cached sprite is restored.
            LootMore.Parameters.Icon = rewards.Count > REWARDS_MAX_COUNT ? null : _lootMoreSprite;
            promises.Add(SpawnContentInLayout(LootMore, LootMore.Parameters));

            return Promise.All(promises);
        }

        public override void Dispose()
        {
            _receivedRewards = null;
            base.Dispose();
        }

        protected virtual List<Quantity> GetReceivedRewards()
        {
            var rewards = new List<Quantity>();
            if (Model.ConsumablesLooted != null)
            {
                // Entries with the same id are merged by summing their amounts. For example,
                // looted (5,10), (7,2), (5,3) become 5→13 and 7→2.
                var rewardsGroupedById = new Dictionary<int, long>();
                for (int i = 0; i < Model.ConsumablesLooted.Count; i += 1)
                {
                    rewardsGroupedById.TryGetValue(Model.ConsumablesLooted[i].WodId, out long amount);
                    rewardsGroupedById[Model.ConsumablesLooted[i].WodId] = amount + Model.ConsumablesLooted[i].Amount;
                }

                foreach (var rewardById in rewardsGroupedById)
                {
                    var cost = _consumablesSystem.GetCost(rewardById.Key);
                    int index = 0;
                    // This is an insertion sort by GetCost. The new entry goes before the first
                    // existing entry whose cost is not greater, so the list stays in
                    // non-increasing cost order and ties land ahead of earlier entries.
                    while (index < rewards.Count && cost < _consumablesSystem.GetCost(rewards[index].WodId))
                    {
                        index++;
                    }
                    rewards.Insert(index, new Quantity { WodId = rewardById.Key, Amount = rewardById.Value });
                }
            }
            return rewards;
        }

        protected virtual HashSet<int> GetPotentialRewards()
        {
            // The base class has no potential loot, so OnMorePressed gets an empty set unless a
            // subclass overrides this.
            return new HashSet<int>();
        }

        protected void AddRewards(FinalItemReward finalItemReward, float power, ref HashSet<int> rewards)
        {
            // Nothing is added when the reward's Chance is zero or less, because the loop
            // condition fails at once.
            for (int i = 0; i < Config.LootBoxContents.Length && finalItemReward.Chance > 0; i += 1)
            {
                var item = Config.LootBoxContents[i];
                if (item.TargetLootBoxWodId == finalItemReward.TargetWodId)
                {
                    var powerRequired = item.LootBoxPowerRequired;
                    // Power must fall inside the item's inclusive MinPower..MaxPower window. For
                    // example, min 50 with max -1 accepts any power from 50 upward.
                    if ((powerRequired.MinPower == UNDEFINED_POWER || powerRequired.MinPower <= power) && (powerRequired.MaxPower == UNDEFINED_POWER || powerRequired.MaxPower >= power))
                    {
                        // The set keeps each id once, even when several config entries or rewards
                        // yield the same item.
                        rewards.Add(item.ItemWodId);
                    }
                }
            }
        }

        protected virtual void OnMorePressed()
        {
            var allRewards = GetPotentialRewards();
            if (_receivedRewards != null)
            {
                for (int i = 0; i < _receivedRewards.Count; i += 1)
                {
                    // Ids already received are removed, so the dialog lists each of them once,
                    // under the received section.
                    allRewards.Remove(_receivedRewards[i].WodId);
                }
            }
            var sortedRewards = allRewards.ToList();
            sortedRewards.Sort((int consumable1, int consumable2) => _consumablesSystem.CompareCostsBetween(consumable2, consumable1));
            ShowLootDialog(_receivedRewards, sortedRewards);
        }

        protected virtual void ShowLootDialog(List<Quantity> receivedRewards, List<int> remainingRewards)
        {
            // No title key is passed here, so the dialog falls back to its own.
            var lootParameters = new VeinLootDialogParameters().Set(receivedRewards, remainingRewards);
            EventsManager.SendEvent(new OpenDialog().Set(LootDialog.AssetName, lootParameters, true));
        }
    }
}
