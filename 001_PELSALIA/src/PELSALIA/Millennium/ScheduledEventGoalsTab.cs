/*
 * Builds the goals tab of a scheduled event screen. The tab holds an info box with an explanation
 * table, a milestone progress bar, and three header-plus-list groups: event points, point sets and
 * the top leaderboard reward. On initialization it first fills every child's Parameters from
 * Model.ScheduledEvent, then queues one spawn function per child in Funcs and hands the whole list
 * to Promise.Sequence. After spawning, OnInitialized hides empty groups, sets list spacing and
 * styles the progress bar. When the server pushes updated events, the matching event replaces
 * Model.ScheduledEvent and the same parameter builders run again, followed by UpdateData on the
 * children already spawned instead of a new spawn.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using PELSALIA.Millennium.WodIdInfo;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Subclasses change which groups appear by overriding AddSpawnFuncs,
	/// UpdateComponentsParameters, UpdateSpacing and UpdateGroupsVisible, and they can reach the
	/// protected slot fields directly.
	/// </summary>
	public class ScheduledEventGoalsTab : TabWidget<ScheduledEventScreenParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(ScheduledEventHeaderEntry))]
		protected ScheduledEventHeaderEntrySlotContent _headerProgress;
		[SerializeField]
		[SlotConstrain(typeof(ScheduledEventHeaderEntry))]
		protected ScheduledEventHeaderEntrySlotContent _headerSets;
		[SerializeField]
		[SlotConstrain(typeof(ScheduledEventHeaderEntry))]
		protected ScheduledEventHeaderEntrySlotContent _headerPoints;
		[SerializeField]
		[SlotConstrain(typeof(ScheduledEventHeaderEntry))]
		protected ScheduledEventHeaderEntrySlotContent _headerLeaderboardReward;
		[SerializeField]
		[SlotConstrain(typeof(MilestoneProgressbar))]
		private SlotContent _progress;
		[SerializeField]
		[SlotConstrain(typeof(InformationWidget))]
		protected InformationSlotContent _infoBox;
		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent _sets;
		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent _leaderboardReward;
		[SerializeField]
		[SlotConstrain(typeof(ScheduledEventPointsList))]
		protected ScheduledEventPointsListSlotContent _points;
		[SerializeField]
		[SlotConstrain(typeof(PaddingEntry))]
		protected PaddingEntrySlotContent _paddingEntry;
		[SerializeField]
		private Widget _buttonEntry;
		[SerializeField]
		private LocalizationKey _pointsLocalizationKey;
		[SerializeField]
		private LocalizationKey _pointConversionKey;
		[SerializeField]
		private LocalizationKey _amountKey;
		[SerializeField]
		private LocalizationKey _rankDisplayKey;
		[SerializeField]
		private LocalizationKey _isBoostedKey;
		/// <summary>
		/// Spawn queue that AddSpawnFuncs rebuilds on each InitializeData; SpawnGroup,
		/// SpawnProgress and AddPaddingEntry only append to it, so AddSpawnFuncs must assign a new
		/// list before any of them runs.
		/// </summary>
		protected List<Func<IPromise>> Funcs;
		private MillenniumLocalizationSystem _localizationSystem;
		private MillenniumPaymentsSystem _paymentsSystem;
		private ScheduledEventsSystem _scheduledEventsSystem;
		private ScheduledEventsHelper _helper;

		protected override void Awake()
		{
			// _helper is read from the events system, so that system has to be resolved first; all
			// four references are set before base.Awake is called.
			_scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
			_helper = _scheduledEventsSystem.Helper;
			_localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
			_paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			// Parameters are filled before the queue is built because SpawnGroup reads
			// entryList.Parameters at the moment it queues a group, and the spawn functions use
			// those objects later when they execute.
			UpdateComponentsParameters();
			AddSpawnFuncs();
			return Promise.Sequence(Funcs);
		}

		protected virtual void AddSpawnFuncs()
		{
			Funcs =
				new List<Func<IPromise>>
				{
					() => base.InitializeData(),
					() => SpawnContentInLayout(_infoBox, _infoBox.Parameters),
				};
			// Resulting queue has thirteen steps: base init, info box, progress header and bar,
			// then a padding, header and list for each of points, sets and leaderboard reward.
			SpawnProgress();
			SpawnGroup(_headerPoints, _points, _points.Parameters);
			SpawnGroup(_headerSets, _sets);
			SpawnGroup(_headerLeaderboardReward, _leaderboardReward);
		}

		protected void SpawnGroup(ScheduledEventHeaderEntrySlotContent headerEntrySlotContent, EntryListSlotContent entryList)
		{
			SpawnGroup(headerEntrySlotContent, entryList, entryList.Parameters);
		}

		/// <summary>
		/// Queues three steps for one group: a new padding entry, the header, then the content with
		/// the given parameters, which are evaluated now rather than when the spawn runs.
		/// </summary>
		protected void SpawnGroup(ScheduledEventHeaderEntrySlotContent headerEntrySlotContent, SlotContent entryslotContent, object entryParameters)
		{
			AddPaddingEntry(ref Funcs);
			Funcs.Add(() => SpawnContentInLayout(headerEntrySlotContent, headerEntrySlotContent.Parameters));
			Funcs.Add(() => SpawnContentInLayout(entryslotContent, entryParameters));
		}

		protected void SpawnProgress()
		{
			Funcs.Add(() => SpawnContentInLayout(_headerProgress, _headerProgress.Parameters));
			Funcs.Add(() => SpawnContentInLayout(_progress, GetMilestoneProgressBarParameters()));
		}

		public override void Dispose()
		{
			// List spacing goes back to 0 on dispose; OnInitialized sets it to 10.
			UpdateSpacing(0);
			base.Dispose();
		}

		public override void OnInitialized()
		{
			// These helpers reach the children through As<T>() on the slots, so they run here,
			// after the spawn sequence from InitializeData.
			UpdateGroupsVisible();
			UpdateSpacing(10f);
			UpdateProgressBar();
			base.OnInitialized();
		}

		protected override void AddListeners()
		{
			this.Listeners()
				.Add<ServerScheduledEventsUpdatedEvent>(OnServerScheduledEventsUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			// Removes every listener registered for this object, not only the one added in
			// AddListeners.
			this.Listeners().RemoveAll();
		}

		protected virtual void UpdateComponentsParameters()
		{
			UpdateSets();
			UpdatePoints();
			UpdateInfoBox();
			UpdateLeaderboardReward();
			// The progress header shows the event title as its left text.
			_headerProgress.Parameters.Left =
				_helper.GetTitle(Model.ScheduledEvent);
		}

		/// <summary>
		/// Refreshes children that are already spawned; UpdateComponentsParameters has to run first
		/// so the parameters hold the new event, and the progress bar parameters are computed again
		/// from the helper rather than stored.
		/// </summary>
		protected virtual void UpdateComponentsData()
		{
			_sets.As<EntryList>().UpdateData(_sets.Parameters);
			_points.As<ScheduledEventPointsList>().UpdateData(_points.Parameters);
			_infoBox.As<InformationWidget>().UpdateData(_infoBox.Parameters);
			_leaderboardReward.As<EntryList>().UpdateData(_leaderboardReward.Parameters);
			_progress.As<MilestoneProgressbar>().UpdateData(GetMilestoneProgressBarParameters());
			UpdateProgressBar();
		}

		protected virtual void UpdateSpacing(float spacing)
		{
			_sets.As<EntryList>().SetSpacing(spacing);
			_leaderboardReward.As<EntryList>().SetSpacing(spacing);
		}

		protected virtual void UpdateGroupsVisible()
		{
			// The points group has no EntryList, so its test reads the points list's entry count
			// directly; the other two groups use the overload that checks their EntryList the same
			// way.
			UpdateGroupVisible(_headerPoints, _points, _points.Parameters.EntriesParameters.Count > 0);
			UpdateGroupVisible(_headerSets, _sets);
			UpdateGroupVisible(_headerLeaderboardReward, _leaderboardReward);
		}

		private MilestoneProgressbarParameters GetMilestoneProgressBarParameters()
		{
			return _helper.GetMilestoneProgressBarParameters(Model.ScheduledEvent, _helper.MilestoneStyleConfig);
		}

		private void UpdateProgressBar()
		{
			// When boosted, the bar shows the localized boost label on its left with glow on;
			// otherwise it gets an empty label and no glow, which also clears an earlier boost on
			// refresh.
			bool isBoosted = _scheduledEventsSystem.MtxHelper.IsBoosted(Model.ScheduledEvent);
			string left = isBoosted ? _isBoostedKey.Text() : string.Empty;
			_progress.As<MilestoneProgressbar>().GetProgressBar().SetLeftText(left, null);
			_progress.As<MilestoneProgressbar>().GetProgressBar().SetGlowVisibility(isBoosted);
		}

		private void UpdateInfoBox()
		{
			_infoBox.Parameters.LabelParameters.LocalizedText =
				_helper.GetDescription(Model.ScheduledEvent);
			_infoBox.Parameters.InfoButtonParameters.DialogTitleLocalized =
				_helper.GetTitle(Model.ScheduledEvent);
			_infoBox.Parameters.InfoButtonParameters.DialogDescriptionLocalized =
				_helper.GetDescription(Model.ScheduledEvent);

			// A new table list is attached before the null check, so an event with no
			// characteristics shows an empty table rather than rows from an earlier build.
			List<object> tableContent;
			List<object> tableContentParameters =
				new List<object>();
			_infoBox.Parameters.InfoButtonParameters
				.TableContent = tableContentParameters;
			tableContent = tableContentParameters;

			EventCharacteristicsWod eventCharacteristics =
				_scheduledEventsSystem
					.GetEventCharacteristics(Model.ScheduledEvent.Id.EventCharacteristicWodId);

			if (eventCharacteristics == null) return;

			// Only one table source is used, in this priority: point conversion thresholds, then
			// points per purchase, then points per item WOD from the helper.
			if (eventCharacteristics.PointConversionThresholds != null &&
				eventCharacteristics.PointConversionThresholds.Count > 0)
			{
				for (int pointConversionThresholdIndex = 0;
					pointConversionThresholdIndex <
					eventCharacteristics.PointConversionThresholds.Count;
					pointConversionThresholdIndex++)
				{
					EventPointConversionThresholdsWod pointConversionThreshold =
						eventCharacteristics.PointConversionThresholds[
							pointConversionThresholdIndex];
					string left = DoubleExtensions
						.ToQuantityStringFull(pointConversionThreshold.HandInThreshold);
					// The right cell shows PointsPerUnit minus one through the conversion key; a
					// threshold with PointsPerUnit 3 is shown with the number 2.
					string right =
						_localizationSystem.FormattedNumber(
							pointConversionThreshold.PointsPerUnit - 1,
							_pointConversionKey.Key);
					tableContent
						.Add(new InformationDialogTableEntryParameters()
							.Set(left, right));
				}
			}
			else if (eventCharacteristics.EventPointsPerPurchase != null &&
					 eventCharacteristics.EventPointsPerPurchase.Count > 0)
			{
				for (int eventPointsPerPurchaseIndex = 0;
					eventPointsPerPurchaseIndex <
					eventCharacteristics.EventPointsPerPurchase.Count;
					eventPointsPerPurchaseIndex++)
				{
					EventPointsPerPurchaseWod eventPointsPerPurchase =
						eventCharacteristics.EventPointsPerPurchase[eventPointsPerPurchaseIndex];
					// Left cell is the store price for the price id; right cell is the points
					// granted for that purchase.
					string left =
						_paymentsSystem.GetPriceAsStringFromPriceId(eventPointsPerPurchase.PriceId);
					string right =
						_pointsLocalizationKey.Text(eventPointsPerPurchase.Points);

					tableContent
						.Add(new InformationDialogTableEntryParameters()
							.Set(left, right));
				}
			}
			else
			{
				List<IPointsPerWod> pointsPerWods =
					_scheduledEventsSystem.Helper.GetPointsPerWod(Model.ScheduledEvent);
				for (int pointsPerWodIndex = 0;
					pointsPerWodIndex < pointsPerWods.Count;
					pointsPerWodIndex++)
				{
					IPointsPerWod pointsPerWod = pointsPerWods[pointsPerWodIndex];
					IItemWodHandler itemWodHandler =
						Systems.Get<WodIdInfoProvider>().GetHandler(pointsPerWod.TargetWodId);
					// Items with no registered handler are left out of the table, with no
					// placeholder row.
					if (itemWodHandler != null)
					{
						string itemName = _localizationSystem.Text(
							itemWodHandler.GetName(pointsPerWod.TargetWodId));

						// Left cell combines the item name with the required amount; right cell is
						// the points text as formatted by that item's handler.
						string left = _amountKey.Text(itemName, pointsPerWod.WodAmount);
						string right = itemWodHandler.GetFormattedRewardAmount(
							_pointsLocalizationKey.Text(pointsPerWod.PointsPerAmount));
						tableContent
							.Add(new InformationDialogTableEntryParameters()
								.Set(left, right));
					}
				}
			}
		}

		protected void UpdatePoints()
		{
			_points.Parameters.ScheduledEvent = Model.ScheduledEvent;
		}

		protected void UpdateSets()
		{
			// Entries are cleared first so a refresh replaces the previous sets instead of
			// appending to them.
			_sets.Parameters.EntriesParameters.Clear();
			List<ScheduledEventMilestoneWod> setList =
				_helper.GetSet(Model.ScheduledEvent);
			for (int setIndex = 0; setIndex < setList.Count; setIndex++)
			{
				// Each milestone becomes one set: its stat rewards, then its consumable rewards,
				// under a header showing the cumulative points needed; two milestones with one
				// stat and two consumables each give two sets of three rows.
				ScheduledEventMilestoneWod setEntry = setList[setIndex];
				List<object> tableEntries =
					new List<object>();
				for (int rewardsStatsIndex = 0;
					rewardsStatsIndex < setEntry.RewardsStats.Count;
					rewardsStatsIndex++)
				{
					tableEntries.Add(
						GetOneTimeRewardEntryParameters(setEntry.RewardsStats[rewardsStatsIndex]));
				}

				for (int rewardsConsumablesIndex = 0;
					rewardsConsumablesIndex < setEntry.RewardsConsumables.Count;
					rewardsConsumablesIndex++)
				{
					tableEntries.Add(
						GetOneTimeRewardEntryParameters(setEntry.RewardsConsumables[
							rewardsConsumablesIndex]));
				}

				_sets.Parameters.EntriesParameters.Add(
					new ScheduledEventSetParameters
					{
						Entries = tableEntries,
						HeaderLocalizedText = _localizationSystem.Text(
							_pointsLocalizationKey,
							setEntry.CumulativePointsRequired),
					});
			}
		}

		protected void UpdateLeaderboardReward()
		{
			// Cleared first so a refresh does not stack a second reward block.
			_leaderboardReward.Parameters.EntriesParameters.Clear();
			List<ScheduledEventRankingRewardWod> rewardList =
				_scheduledEventsSystem
					.GetRankingRewards(Model.ScheduledEvent.Id.EventCharacteristicWodId);

			// Only the first ranking reward entry is shown, under the rank 1 label; with no
			// ranking rewards the list stays empty and UpdateGroupsVisible hides the group.
			if (rewardList.Count > 0)
			{
				List<object> tableEntries =
					new List<object>();

				List<QuantityItemWod> rewards =
					_scheduledEventsSystem.Helper.GetRankingRewards(rewardList[0]);

				for (int reweardIndex = 0;
					reweardIndex < rewards.Count;
					reweardIndex++)
				{
					tableEntries.Add(
						GetOneTimeRewardEntryParameters(rewards[reweardIndex]));
				}

				_leaderboardReward.Parameters.EntriesParameters.Add(
					new ScheduledEventSetParameters
					{
						Entries = tableEntries,
						HeaderLocalizedText = _rankDisplayKey.Text(1),
					});
			}
		}

		protected void UpdateGroupVisible(ScheduledEventHeaderEntrySlotContent headerEntrySlotContent, EntryListSlotContent entryListSlotContent)
		{
			UpdateGroupVisible(headerEntrySlotContent, entryListSlotContent, entryListSlotContent.Parameters.EntriesParameters.Count > 0);
		}

		/// <summary>
		/// Header and content always share one visibility flag.
		/// </summary>
		protected void UpdateGroupVisible(ScheduledEventHeaderEntrySlotContent headerEntrySlotContent, SlotContent slotContent, bool visible)
		{
			headerEntrySlotContent.As<ScheduledEventHeaderEntry>().Visible = visible;
			slotContent.As<Widget>().Visible = visible;
		}

		private OneTimeRewardEntryParameters GetOneTimeRewardEntryParameters(IQuantityItemWod quantity)
		{
			// Each row holds the item id, the raw quantity and that quantity formatted by the
			// localization system.
			return new OneTimeRewardEntryParameters()
				.Set(quantity.Id, quantity.Quantity,
					_localizationSystem.Number(quantity.Quantity));
		}

		/// <summary>
		/// Entry parameters and the button prefab are appended together, keeping EntriesParameters
		/// and EntryPrefabs in step.
		/// </summary>
		protected void AddButtonEntry(ref EntryListSlotContent entryList, Action action, LocalizationKey localizationKey)
		{
			entryList.Parameters.EntriesParameters
				.Add(new ScheduledEventButtonEntryParameters
				{
					Action = action,
					LocalizationKey = localizationKey,
				});
			entryList.Parameters.EntryPrefabs.Add(_buttonEntry);
		}

		private void AddPaddingEntry(ref List<Func<IPromise>> funcs)
		{
			// Copies the template's Content, SlotId and Parameters into a new slot content, so
			// each group spawns its own padding entry instead of reusing _paddingEntry.
			PaddingEntrySlotContent slotContent =
				new PaddingEntrySlotContent
				{
					Content = _paddingEntry.Content,
					SlotId = _paddingEntry.SlotId,
					Parameters = _paddingEntry.Parameters,
				};
			funcs.Add(() => SpawnContentInLayout(slotContent, slotContent.Parameters));
		}

		private void OnServerScheduledEventsUpdatedEvent(ServerScheduledEventsUpdatedEvent eventData)
		{
			// Scans every pushed event with no early exit; each event whose Id.Id equals the shown
			// one replaces Model.ScheduledEvent and triggers a full refresh, so the last duplicate
			// wins.
			for (int eventIndex = 0; eventIndex < eventData.Events.Count; eventIndex++)
			{
				ScheduledEvent scheduledEvent = eventData.Events[eventIndex];
				if (Model.ScheduledEvent.Id.Id == scheduledEvent.Id.Id)
				{
					Model.ScheduledEvent = scheduledEvent;
					UpdateScheduledEvent();
				}
			}
		}

		private void UpdateScheduledEvent()
		{
			// Parameters are rebuilt before UpdateData pushes them into the children.
			UpdateComponentsParameters();
			UpdateComponentsData();
		}
	}
}
