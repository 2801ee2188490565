/*
 * Builds a dialog that lists event rewards with localized quantities, the event title and header
 * labels. It can also show an information line, a rich-text message and a milestone progress bar.
 * Each optional part is spawned only when its model string is non-empty or the progress flag is
 * set, and all spawns run in parallel under one promise. The secondary action opens the event's
 * screen when the event has an id and the history tab otherwise, then closes the dialog.
 */
namespace PELSALIA.Millennium
{
	using System.Collections.Generic;
	using UnityEngine;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Millenium.Balancing.Metadata;

	public class ScheduledEventRewardDialog : DialogWidget<ScheduledEventRewardDialogParameters>
	{
		[SerializeField] [SlotConstrain(typeof(MilestoneProgressbar))]
		private SlotContent _progress;

		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _message;

		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _information;

		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _titleReward;

		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _titleQuantity;

		[SerializeField] [SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent _titleEvent;

		[SerializeField] [SlotConstrain(typeof(EntryList))]
		private EntryListSlotContent _rewards;

		private ScheduledEventsSystem _scheduledEventsSystem;
		private LocalizationSystem _localizationSystem;

		protected override void Awake()
		{
			_scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
			_localizationSystem = Systems.Get<LocalizationSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			TitleBar.Parameters.TitleFormat = Model.Title;
			_rewards.Parameters.EntriesParameters = GetRewards(Model.Rewards);
			_titleEvent.Parameters.Text = _scheduledEventsSystem.Helper.GetTitle(Model.ScheduledEvent);
			var promises = new List<IPromise>
			{
				base.InitializeData(),
				SpawnContentInLayout(_titleReward, _titleReward.Parameters),
				SpawnContentInLayout(_titleQuantity, _titleQuantity.Parameters),
				SpawnContentInLayout(_titleEvent, _titleEvent.Parameters),
				SpawnContentInLayout(_rewards, _rewards.Parameters)
			};

			// Null and empty strings both skip this section, so its slot is never spawned.
			if (!string.IsNullOrEmpty(Model.Information))
			{
				_information.Parameters.Text = Model.Information;
				promises.Add(SpawnContentInLayout(_information, _information.Parameters));
			}

			if (Model.ShowProgressBar)
			{
				promises.Add(SpawnContentInLayout(_progress, GetProgressBarParameters()));
			}

			if (!string.IsNullOrEmpty(Model.Message))
			{
				_message.Parameters.Text = Model.Message;
				// Only the message is rendered as rich text; the information line stays plain.
				_message.Parameters.RichText = true;
				promises.Add(SpawnContentInLayout(_message, _message.Parameters));
			}

			return Promise.All(promises);
		}

		public override void OnInitialized()
		{
			_rewards.As<EntryList>().SetSpacing(10);
			base.OnInitialized();
		}

		public override void Dispose()
		{
			// Clears the spacing that OnInitialized applied to the rewards list.
			_rewards.As<EntryList>().SetSpacing(0);
			base.Dispose();
		}

		/// <summary>
		/// Maps each reward to a one-time reward entry carrying its id, its raw quantity and a
		/// quantity string from the localization system. The list must be non-null; an empty list
		/// yields an empty dialog list.
		/// </summary>
		protected List<object> GetRewards(List<QuantityItemWod> rewards)
		{
			var entries = new List<object>();
			for (var i = 0; i < rewards.Count; i++)
			{
				var quantityFormat = _localizationSystem.Number(rewards[i].Quantity, 0);
				entries.Add(new OneTimeRewardEntryParameters().Set(rewards[i].Id, rewards[i].Quantity, quantityFormat));
			}

			return entries;
		}

		private MilestoneProgressbarParameters GetProgressBarParameters()
		{
			return _scheduledEventsSystem.Helper.GetMilestoneProgressBarParameters(Model.ScheduledEvent, _scheduledEventsSystem.Helper.MilestoneStyleConfig);
		}

		protected override void OnSecondary()
		{
			// A null id sends the player to the event history tab instead of the event screen; the
			// dialog closes in both cases.
			if (Model.ScheduledEvent.Id != null)
			{
				_scheduledEventsSystem.Helper.ShowScheduledEventScreen(Model.ScheduledEvent);
			}
			else
			{
				_scheduledEventsSystem.Helper.ShowEventHistoryTab();
			}

			Close();
		}
	}
}
