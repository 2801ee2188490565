/*
 * Builds the quest details screen: a title bar, a QuestDetailsHeader for the quest, a rewards
 * subtitle and a list of reward entries. The reward entries are computed before anything spawns.
 * The base initialization and then each slot run one after another through Promise.Sequence.
 */
using System.Collections.Generic;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestDetailsScreen : ScreenWidget<QuestDetailsScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(ScreenTitleBar))]
        protected StringSlotContent ScreenTitle;

        [SerializeField, SlotConstrain(typeof(QuestDetailsHeader))]
        protected SlotContent Header;

        [SerializeField, SlotConstrain(typeof(QuestDetailsSubTitle))]
        protected StringSlotContent RewardsTitle;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent Rewards;

        protected override IPromise InitializeData()
        {
            // This is filled before the sequence starts, so the Rewards slot spawns with its
            // entries already in place.
            Rewards.Parameters.EntriesParameters = GetItemsList();

            // Each step starts after the previous step's promise completes. The header receives
            // this screen's QuestId as its base quest id, and the subtitle gets the text of its
            // localization key.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(ScreenTitle, ScreenTitle.Parameters),
                () => SpawnContentInLayout(Header, new QuestDetailsHeaderParameters(Model.QuestId)),
                () => SpawnContentInLayout(RewardsTitle, new StringParameters(RewardsTitle.Parameters.LocKey.Text())),
                () => SpawnContentInLayout(Rewards, Rewards.Parameters)
            );
        }

        /// <summary>
        /// Returns an empty list when the handler gives no rewards. Rewards rejected by
        /// ShouldShowRewardInQuest are left out, so the list can be shorter than the reward count.
        /// </summary>
        private List<object> GetItemsList()
        {
            QuestsSystem questsSystem = Systems.Get<QuestsSystem>();

            var baseQuestRewards = questsSystem.BaseQuestHandler.GetBaseQuestRewards(Model.QuestId);

            var rewardEntri = new List<object>();
            if (baseQuestRewards != null)
                for (var i = 0; i < baseQuestRewards.Count; i++)
                {
                    var baseQuestReward = baseQuestRewards[i];

                    if (questsSystem.ShouldShowRewardInQuest(baseQuestRewards[i]))
                    {
                        var name = questsSystem.QuestSystemHelper.GetRewardName(baseQuestReward.Id);
                        // The integer quantity is formatted for display by the localization
                        // system, and the raw Quantity is passed alongside it.
                        var quantity = Systems.Get<LocalizationSystem>().Number(baseQuestReward.IntegerQuantity);

                        rewardEntri.Add(new RewardEntryParameters(baseQuestReward.Id, name, quantity,
                        baseQuestRewards[i].Quantity, true));
                    }
                }

            return rewardEntri;
        }
    }

   }
