/*
 * Lists the ranking reward tiers for the current event. Each tier gets one row with its rank
 * range, reward icons and a button that opens a plain rewards dialog for that tier. The list is
 * spawned in parallel with the base tab initialization.
 */
namespace PELSALIA.Millennium
{
	using System.Collections.Generic;
	using UnityEngine;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Millennium;

	public class ScheduledEventRewardsTab : TabWidget<ScheduledEventScreenParameters>
	{

		[SerializeField] [SlotConstrain(typeof(EntryList))]
		private EntryListSlotContent _rewards;

		[SerializeField] private LocalizationKey _rewardDialogTitleKey;

		[SerializeField] private LocalizationKey _rewardDialogMsgKey;

		private ScheduledEventsSystem _scheduledEventsSystem;

		protected override void Awake()
		{
			_scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			_rewards.Parameters.EntriesParameters = GetRankingRewards();
			return Promise.All(SpawnContentInLayout(_rewards, _rewards.Parameters), base.InitializeData());
		}

		protected List<object> GetRankingRewards()
		{
			var rankingRewards = _scheduledEventsSystem.GetRankingRewards(Model.ScheduledEvent.Id.EventCharacteristicWodId);
			var parameters = new List<object>();

			for (var i = 0; i < rankingRewards.Count; i++)
			{
				parameters.Add(GetRankingRewardsParameters(rankingRewards[i]));
			}

			return parameters;
		}

		private ScheduledEventRankingRewardEntryParameters GetRankingRewardsParameters(ScheduledEventRankingRewardWod rankingReward)
		{
			// A tier covering a single rank prints one number. UpperInclusive 1 and LowerInclusive
			// 10 give "1 - 10", while 5 and 5 give "5", because string.Format ignores the unused
			// second argument.
			var contentFormat = rankingReward.Ranks.UpperInclusive != rankingReward.Ranks.LowerInclusive ? "{0} - {1}" : "{0}";
			// The same rewards list feeds both the row icons and the dialog that the row's button
			// opens.
			var rewards = _scheduledEventsSystem.Helper.GetRankingRewards(rankingReward);

			return new ScheduledEventRankingRewardEntryParameters
			{
				Text = string.Format(contentFormat, rankingReward.Ranks.UpperInclusive, rankingReward.Ranks.LowerInclusive),
				Rewards = rewards,
				Action = () => { _scheduledEventsSystem.Helper.ShowPlainRewardsDialog(Model.ScheduledEvent, _rewardDialogTitleKey.Text(), _rewardDialogMsgKey.Text(), rewards); }
			};
		}
	}
}
