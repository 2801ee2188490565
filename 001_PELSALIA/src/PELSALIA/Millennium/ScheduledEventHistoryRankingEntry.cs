/*
 * Renders one row of a past event's ranking: position, name and points labels over backgrounds
 * tinted by position, reward items up to the number of reward slots, and a button that runs the
 * model's Action. Awake keeps the button's prefab icon and label. InitializeData fills every
 * slot's parameters from the Model and then queues the spawns for Promise.Sequence. Reward items
 * and the button are added only when both reward slots and model rewards exist.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class ScheduledEventHistoryRankingEntry : ListEntry<ScheduledEventHistoryRankingEntryParameters>
	{
		/// <summary>
		/// Above this many rewards the button shows "+N" for the rest and drops its icon.
		/// </summary>
		private const int REWARDS_MAX_COUNT = 2;
		/// <summary>
		/// Above this many rewards the button shows RewardsCountMoreKey's text instead of a number.
		/// </summary>
		private const int REWARDS_MAX_COUNT_MORE = 99;

		[SerializeField, SlotConstrain(typeof(LabelWidget))] 
		private LabelSlotContent _ranking;
		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _name;
		[SerializeField, SlotConstrain(typeof(LabelWidget))] 
		private LabelSlotContent _points;
		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent _rankingBackground;
		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent _nameBackground;
		[SerializeField, SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent _pointsBackground;
		[SerializeField, SlotConstrain(typeof(ScheduledEventRewardItem))] 
		protected List<SlotContent> Rewards;
		[SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] 
		protected DefaultButtonSlotContent Button;
		
		[SerializeField]  
		protected LocalizationKey RewardsCountMoreKey;
		[SerializeField] private RankingColors _rankingColors;
		[SerializeField] private RankingColor _ownColor;

		private Sprite _lootMoreSprite;
		private LocalizationKey _label;

		public ScheduledEventHistoryRankingEntry()
		{
		}

		protected override void Awake()
		{
			// Remembers the button's prefab icon, since InitializeData overwrites
			// Button.Parameters.Icon for every entry.
			_lootMoreSprite = Button.Parameters.Icon;
			// And its label, which the "+N" count below replaces.
			_label = Button.Parameters.LocId;
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			// Parameters are filled before the spawns are queued, because each spawn is handed the
			// slot's Parameters object.
			UpdateComponentsParameters();
			List<Func<IPromise>> sequence = new List<Func<IPromise>>()
			{
				() => base.InitializeData(),
				
				() => SpawnContentInLayout(_rankingBackground, _rankingBackground.Parameters),
				() => SpawnContentInLayout(_nameBackground, _nameBackground.Parameters),
				() => SpawnContentInLayout(_pointsBackground, _pointsBackground.Parameters),
				
				() => SpawnContentInLayout(_ranking, _ranking.Parameters),
				() => SpawnContentInLayout(_name, _name.Parameters),
				() => SpawnContentInLayout(_points, _points.Parameters),
			};

			// With no reward slots or no model rewards, neither reward items nor the button are
			// spawned.
			if (Rewards != null  && Rewards.Count > 0 && Model.Rewards.Count > 0)
			{
				// Spawns min(model rewards, slots) items; any rewards beyond the slots appear only
				// in the button's count.
				for (int index = 0; index < Model.Rewards.Count && index < Rewards.Count; index++)
				{
					SlotContent rewardSC = Rewards[index];
					ScheduledEventRewardParameters rewardSCParameters = new ScheduledEventRewardParameters
					{
						Reward = Model.Rewards[index]
					};
					sequence.Add(() => SpawnContentInLayout(rewardSC, rewardSCParameters));
				}
				
				string text = string.Empty;

				// Example: 5 rewards give "+3", 150 give the localized text, and 2 or fewer leave
				// the text empty.
				if (Model.Rewards.Count > REWARDS_MAX_COUNT_MORE)
				{
					text = RewardsCountMoreKey.Text();
				} else if (Model.Rewards.Count > REWARDS_MAX_COUNT)
				{
					text = "+" + (Model.Rewards.Count - REWARDS_MAX_COUNT);
				}
				
				Button.Parameters.LocalizedText =  text;
				// The prefab's label, unless the "+N" count above stands in its place (a key wins over
				// the text).
				Button.Parameters.LocId = text.Length == 0 ? _label : null;
				Button.Parameters.Action = Model.Action;
				
				// The prefab icon is kept only when the count is 2 or less; otherwise the "+N"
				// text stands alone.
				Button.Parameters.Icon = Model.Rewards.Count > REWARDS_MAX_COUNT ? null : _lootMoreSprite;
				sequence.Add(() => SpawnContentInLayout(Button, Button.Parameters));
			}

			return Promise.Sequence(sequence);
		}

		protected void UpdateComponentsParameters()
		{
			Button.Parameters.Action = Model.Action;
			_name.Parameters.Text = Model.Name;
			_points.Parameters.Text = Model.TotalPoints;
			_ranking.Parameters.Text = Model.Position.ToString();
			
			// The colour set is picked by Position; its Primary tints the ranking cell and its
			// Secondary tints both the name and points cells.
			RankingColor rankingColor = _rankingColors[Model.Position];
			_rankingBackground.Parameters.Color = rankingColor.Primary;
			_nameBackground.Parameters.Color = rankingColor.Secondary;
			_pointsBackground.Parameters.Color = rankingColor.Secondary;
		}

		/// <summary>
		/// Pushes the current label parameters and background colours onto widgets that are already
		/// spawned, without respawning them.
		/// </summary>
		private void UpdateComponentsData()
		{
			_ranking.As<LabelWidget>().ApplyParameters(_ranking.Parameters);
			_name.As<LabelWidget>().ApplyParameters(_name.Parameters);
			_points.As<LabelWidget>().ApplyParameters(_points.Parameters);
			
			_rankingBackground.As<ImageWidget>().SetColor(_rankingBackground.Parameters.Color);
			_nameBackground.As<ImageWidget>().SetColor(_nameBackground.Parameters.Color);
			_pointsBackground.As<ImageWidget>().SetColor(_pointsBackground.Parameters.Color);
		}
	}

	/// <summary>
	/// Data for one row: Position drives both the label and the colour set, TotalPoints arrives
	/// already formatted, and Action is handed to the button.
	/// </summary>
	public class ScheduledEventHistoryRankingEntryParameters : WidgetParameters
	{
		public int Position;
		public string Name;
		public string TotalPoints;
		public List<QuantityItemWod> Rewards;
		public Action Action;
	}
}
