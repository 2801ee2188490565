/*
 * Shows the daily quest reward state: a reset timer, an info button, a description, a treasure
 * icon and a collect button, configured by the serializable parameter types here. After
 * initialization, and on each QuestsUpdatedEvent or DailyQuestLootboxCollectedEvent, it reads the
 * daily quest handler. From that it chooses between the collect button and the description and
 * picks the open or closed treasure sprite. Pressing collect only sends
 * CollectDailyQuestLootboxEvent. The collected event then refreshes the state and opens a one-time
 * reward dialog that lists the received consumables.
 */
namespace ElroRia.Millenium.Quest.Widgets
{
	using ElroRia.Millenium.Balancing.Metadata;
	using ElroRia.Millenium.Alliance;
	using ElroRia.Millenium.Quest.Events;
	using ElroRia.Millenium.Quest.Handlers;
	using PELSALIA.Millennium;
	using System;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;

	[Serializable]
	public class DailyQuestProgressContentParameters : WidgetParameters
	{
		public string ResetTimeLabel = string.Empty;
		public LocalizationKey ResetTimeLocalization;

		public string Description = " ";
		public LocalizationKey DescriptionLocalization;

		public ImageParameters TreasureImage;

		/// <summary>
		/// A non-null localization key wins over the plain label, and the key string itself is
		/// returned; DescriptionText below follows the same rule.
		/// </summary>
		public string ResetTimeText { get { return ResetTimeLocalization != null ? ResetTimeLocalization.Key : ResetTimeLabel; } }
		public string DescriptionText { get { return DescriptionLocalization != null ? DescriptionLocalization.Key : Description; } }
	}

	[Serializable]
	public class DailyQuestProgressSlotContent : SlotContent
	{
		/// <summary>
		/// Created inline so the slot always carries a parameter object before any field is
		/// written.
		/// </summary>
		public DailyQuestProgressContentParameters Parameters = new DailyQuestProgressContentParameters();
	}

	public class DailyQuestProgressContent : Widget<DailyQuestProgressContentParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent TreasureIcon;

		[SerializeField]
		[SlotConstrain(typeof(QuestResetTimer))]
		protected QuestResetTimerSlotContent ResetTimer;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Description;

		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent CollectTreasure;

		[SerializeField]
		[SlotConstrain(typeof(InformationButton))]
		protected InformationButtonSlotContent InformationButton;

		[SerializeField]
		private LocalizationKey _rewardDescription;

		[SerializeField]
		private LocalizationKey _rewardTitle;

		/// <summary>
		/// Sprite names; ChangeTreasureIcon compares them with the current image name and passes
		/// them to SetSprite.
		/// </summary>
		[SerializeField]
		private string _openTreasure;

		[SerializeField]
		private string _closedTreasure;

		/// <summary>
		/// Set in InitializeData, and UpdateCurrentState dereferences it, so state updates rely on
		/// InitializeData having run first.
		/// </summary>
		private QuestDailyQuestHandler _dailyQuestHandler;

		protected override IPromise InitializeData()
		{
			_dailyQuestHandler = Systems.Get<QuestsSystem>().DailyQuestHandler;
			
			Description.Parameters.Text = Model.DescriptionText;
			
			// The action is set before spawning so the spawned button receives it through its
			// parameters.
			CollectTreasure.Parameters.Action = OnCollectTreasure;
			ResetTimer.Parameters.QuestType = QuestType.DailyQuest;

			// All five slots are spawned together, and the returned promise combines their spawn
			// promises.
			return Promise.All(
					SpawnContentInLayout(ResetTimer, ResetTimer.Parameters),
					SpawnContentInLayout(InformationButton, InformationButton.Parameters),
					SpawnContentInLayout(Description, Description.Parameters),
					SpawnContentInLayout(TreasureIcon, TreasureIcon.Parameters),
					SpawnContentInLayout(CollectTreasure, CollectTreasure.Parameters)
				);
		}
		
		public override void OnInitialized()
		{
			base.OnInitialized();
			// The state update runs here, not in InitializeData, because it calls As<...>() on the
			// spawned slot widgets.
			UpdateCurrentState();
		}

		void OnQuetsUpdatedEvent(QuestsUpdatedEvent eventData)
		{
			UpdateCurrentState();
		}

		void OnDailyQuestLootboxCollectedEvent(DailyQuestLootboxCollectedEvent eventData)
		{
			// Refreshes the button, label and icon from the handler before the reward dialog
			// opens.
			UpdateCurrentState();

			// Each protobuf quantity in the event becomes an IQuantityItemWod for the dialog.
			var consumableList = eventData.ConsumableList.ConvertAll<IQuantityItemWod>(item => QuantityItemWod.FromProtobufQuantity(item));

			var dialogParameters = new OneTimeRewardDialogParameters()
				.Set(_rewardTitle, _rewardDescription, consumableList, () =>
				{
					//no close callback needed
				});

			// The dialog asset name comes from the alliance system's helper, so the alliance
			// system must be registered for this to work.
			EventsManager.SendEvent(new OpenDialog().Set(Systems.Get<AllianceSystem>().AllianceHelper.OneTimeRewardDialog.AssetName, dialogParameters, false));

		}

		private void UpdateCurrentState()
		{
			// Exactly one of the two is visible: the collect button when loot is available, the
			// description otherwise.
			CollectTreasure.As<DefaultButtonWidget>().Visible = _dailyQuestHandler.IsLootAvailable;
			Description.As<LabelWidget>().Visible = !_dailyQuestHandler.IsLootAvailable;

			ChangeTreasureIcon();
		}

		private void ChangeTreasureIcon()
		{
			var treasureIcon = TreasureIcon.As<ImageWidget>();

			// The open sprite is used only when every daily quest is completed and no loot is
			// available. Any other case uses the closed sprite, e.g. completed with loot still
			// waiting.
			if (_dailyQuestHandler.AreAllDailyQuestsCompleted && !_dailyQuestHandler.IsLootAvailable)
			{
				// The name check skips SetSprite when the wanted sprite is already shown.
				if (treasureIcon.GetImage().name != _openTreasure)
				{
					treasureIcon.SetSprite(_openTreasure);
				}
			} else
			{
				if (treasureIcon.GetImage().name != _closedTreasure)
				{
					treasureIcon.SetSprite(_closedTreasure);
				}
			}
		}

		private void OnCollectTreasure()
		{
			EventsManager.SendEvent(new CollectDailyQuestLootboxEvent().Set());
		}

		protected override void AddListeners()
		{
			base.AddListeners();

			// Both handlers go through the Listeners() helper, and RemoveAll in RemoveListeners
			// clears them together.
			this.Listeners()
				.Add<QuestsUpdatedEvent>(OnQuetsUpdatedEvent)
				.Add<DailyQuestLootboxCollectedEvent>(OnDailyQuestLootboxCollectedEvent);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();

			this.Listeners().RemoveAll();
		}
	}
}
