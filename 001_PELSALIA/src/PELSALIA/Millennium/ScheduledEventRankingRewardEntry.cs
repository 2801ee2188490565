/*
 * Shows one row of the ranking-rewards list: a rank label, reward icons and a button whose
 * callback comes from the parameters. There can be up to as many reward icons as there are
 * configured slots. The base data and every spawn start together, and the row completes when all
 * their promises do.
 */
namespace PELSALIA.Millennium
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Millenium.Balancing.Metadata;

	[Serializable]
	public class ScheduledEventRankingRewardEntry: ListEntry<ScheduledEventRankingRewardEntryParameters>
	{
		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Text;

		[SerializeField] [SlotConstrain(typeof(ScheduledEventRewardItem))]
		protected List<SlotContent> Rewards;

		[SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent Button;

		protected override IPromise InitializeData()
		{
			Text.Parameters.Text = Model.Text;
			Button.Parameters.Action = Model.Action;

			var promises = new List<IPromise> {base.InitializeData(), SpawnContentInLayout(Text, Text.Parameters), SpawnContentInLayout(Button, Button.Parameters)};

			// The loop is bounded by both counts. With 5 rewards and 3 slots, only the first 3
			// rewards show; with 2 rewards and 3 slots, the third slot stays empty.
			for (var i = 0; i < Model.Rewards.Count && i < Rewards.Count; i++)
			{
				promises.Add(SpawnContentInLayout(Rewards[i], new ScheduledEventRewardParameters {Reward = Model.Rewards[i]}));
			}

			return Promise.All(promises);
		}
	}

	[Serializable]
	public class ScheduledEventRankingRewardEntryParameters : WidgetParameters
	{
		public string Text;
		public List<QuantityItemWod> Rewards;
		public Action Action;
	}
}
