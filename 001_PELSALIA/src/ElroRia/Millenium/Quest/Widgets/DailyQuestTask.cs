/*
 * One row of the daily quest list, keyed by DailyQuestTaskParameters.DailyQuestId. InitializeData
 * caches the handler and the active DailyQuest and fills the title, description and collect
 * button. After spawning, OnInitialized sets the hard currency amount and calls UpdateWidgetState.
 * That method picks one of three looks: in progress (progress bar, active background), completed
 * but not finished (collect button, reward colours), or finished (checkmark, finished colours).
 * OnDataChanged re-reads the quest and applies the look again.
 */
namespace ElroRia.Millenium.Quest.Widgets
{
	using ElroRia.Millenium.Balancing.Metadata;
	using ElroRia.Millenium.Quest.Events;
	using ElroRia.Millenium.Quest.Handlers;
	using Com.Elroria.Millennium.Protobuf.Quests;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;
	
	public class DailyQuestTaskParameters : WidgetParameters
	{
		/// <summary>
		/// Every handler call in DailyQuestTask uses this id as its key.
		/// </summary>
		public int DailyQuestId;
	}

	public class DailyQuestTask : Widget<DailyQuestTaskParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Title;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Description;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent CheckmarkIcon;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent HardCurrencyIcon;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent HardCurrencyAmount;

		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent CollectButton;

		[SerializeField]
		[SlotConstrain(typeof(ProgressBar))]
		protected SlotContent Progressbar;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Background;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent DecorationPanel;

		/// <summary>
		/// The reward colours apply to a completed but unfinished quest; the finished colours apply
		/// once it is finished.
		/// </summary>
		[SerializeField]
		private ColorReference _backgroundCollectReward;

		[SerializeField]
		private ColorReference _decorationCollectReward;

		[SerializeField]
		private ColorReference _backgroundFinished;

		[SerializeField]
		private ColorReference _decorationFinished;

		/// <summary>
		/// Only the background has an active colour, so the decoration panel keeps its previous
		/// colour while in progress.
		/// </summary>
		[SerializeField]
		private ColorReference _backgroundActive;

		/// <summary>
		/// May be null, and SetProgressbar then leaves the bar as it is; OnDataChanged fetches it
		/// again.
		/// </summary>
		private DailyQuest _dailyQuest;

		private QuestDailyQuestHandler _dailyQuestHandler;

		protected override IPromise InitializeData()
		{
			_dailyQuestHandler = Systems.Get<QuestsSystem>().DailyQuestHandler;

			_dailyQuest = _dailyQuestHandler.GetActiveDailyQuest(Model.DailyQuestId);
			Title.Parameters.Text = _dailyQuestHandler.GetQuestName(Model.DailyQuestId);
			Description.Parameters.LocalizedText = _dailyQuestHandler.GetLocalizedQuestDescription(Model.DailyQuestId);

			CollectButton.Parameters.Action = OnCollectButton;
			// An initial visibility only; UpdateWidgetState sets it again after spawning.
			CollectButton.Parameters.Visible = _dailyQuestHandler.IsQuestCompleted(Model.DailyQuestId);

			return Promise.All(
					SpawnContentInLayout(Title, Title.Parameters),
					SpawnContentInLayout(Description, Description.Parameters),
					SpawnContentInLayout(CheckmarkIcon, CheckmarkIcon.Parameters),
					SpawnContentInLayout(HardCurrencyIcon, HardCurrencyIcon.Parameters),
					SpawnContentInLayout(HardCurrencyAmount, HardCurrencyAmount.Parameters),
					SpawnContentInLayout(Progressbar, null),
					SpawnContentInLayout(CollectButton, CollectButton.Parameters),
					SpawnContentInLayout(DecorationPanel, DecorationPanel.Parameters),
					SpawnContentInLayout(Background, Background.Parameters)
				);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();

			// The right text is cleared; the amount text goes in the left text in SetProgressbar.
			Progressbar.As<ProgressBar>().SetRightText(string.Empty);

			HardCurrencyAmount.
				As<LabelWidget>().
				SetText(Systems.Get<LocalizationSystem>().Number(_dailyQuestHandler.GetHardcurrencyAmount(Model.DailyQuestId), 0));

			UpdateWidgetState();
		}

		void UpdateWidgetState()
		{
			var questCompleted = _dailyQuestHandler.IsQuestCompleted(Model.DailyQuestId);

			if (questCompleted)
			{
				// The finished flag is read only for completed quests.
				var questFinished = _dailyQuestHandler.IsQuestFinished(Model.DailyQuestId);

				if (questFinished)
				{
					// The checkmark is enabled only when the quest is finished; in the
					// collect-reward look this slot is left untouched.
					_layoutInstance.EnableSlot(CheckmarkIcon);
				}

				HardCurrencyIcon.As<ImageWidget>().Visible = !questFinished;
				HardCurrencyAmount.As<LabelWidget>().Visible = !questFinished;
				CollectButton.As<DefaultButtonWidget>().Visible = !questFinished;

				Background.As<ImageWidget>().SetColor(questFinished ? _backgroundFinished : _backgroundCollectReward);
				DecorationPanel.As<ImageWidget>().SetColor(questFinished ? _decorationFinished : _decorationCollectReward);
				// The progress bar is hidden in both completed looks.
				Progressbar.As<ProgressBar>().Visible = false;
			} else
			{
				CollectButton.As<DefaultButtonWidget>().Visible = false;
				Progressbar.As<ProgressBar>().Visible = true;
				Background.As<ImageWidget>().SetColor(_backgroundActive);
				
				_layoutInstance.DisableSlot(CheckmarkIcon);
			}

			// The fill and text are updated in every state, even when the bar is hidden.
			SetProgressbar();
		}

		private void SetProgressbar()
		{
			if (_dailyQuest != null)
			{
				// The fill is Progress/Amount, e.g. 3/5 = 0.6. The text clamps Progress to
				// 0..Amount, so progress 7 of 5 shows 5 of 5.
				Progressbar.As<ProgressBar>().SetPrimaryFillValue((float)_dailyQuest.Progress / (float)_dailyQuest.Amount);
				Progressbar.As<ProgressBar>().SetLocalizedLeftText(
					Systems.Get<QuestsSystem>().GetLocalizedAmountText(
						(int) Mathf.Clamp((float)_dailyQuest.Progress, 0, (float)_dailyQuest.Amount),
						(int) _dailyQuest.Amount), null);
			}
		}

		void OnCollectButton()
		{
			// Only sends the event; the row changes its look when OnDataChanged reads the handler
			// again.
			EventsManager.SendEvent(new FinishQuestEvent().Set(Model.DailyQuestId));
		}

		protected override IPromise OnDataChanged()
		{
			// Fetched again before UpdateWidgetState, because SetProgressbar reads this cached
			// quest.
			_dailyQuest = _dailyQuestHandler.GetActiveDailyQuest(Model.DailyQuestId);

			UpdateWidgetState();
			
			// SetTextRaw takes the already localized description, which InitializeData passed
			// through LocalizedText.
			Description.As<LabelWidget>().SetTextRaw(_dailyQuestHandler.GetLocalizedQuestDescription(Model.DailyQuestId));
			Title.As<LabelWidget>().SetText(_dailyQuestHandler.GetQuestName(Model.DailyQuestId));

			return base.OnDataChanged();
		}
	}
}
