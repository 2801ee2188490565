/*
 * Registers itself with the scheduled events system on Start and turns server event notices into
 * dialogs: progress pays the milestones newly crossed, and an event's end pays the rewards for the
 * final rank. It also derives event timing, milestone sets, hand-in multipliers and ordered reward
 * lists for other callers. The HUD event button depends on an activation timestamp, which is read
 * lazily from the save and held in one field. That timestamp is written when the server answers
 * the first-session query. UpdateEventButton then spawns, updates or disposes the widget, with
 * _buttonVisible recording whether a spawn has been sent.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Millenium;
using ElroRia.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class ScheduledEventsHelper : MonoBehaviour
	{
		/// <summary>
		/// Sentinels for _eventButtonActivationTimestamp: -2 means the save has not been read yet
		/// and -1 means it was read but no activation exists. Any value of 0 or more is a real
		/// activation time, which is what ShouldShowEventButton tests.
		/// </summary>
		public const int EVENT_BUTTON_VALUE_NOT_LOADED = -2;
		public const int EVENT_BUTTON_NOT_ACTIVATED = -1;
		[SerializeField] public AssetReference ScheduledEventScreen = null;
		[SerializeField] public AssetReference EventInfoScreen = null;
		[SerializeField] public AssetReference EventListScreen = null;
		[SerializeField] public AssetReference RewardsDialog = null;
		[SerializeField] public AssetReference PointsDialog = null;
		[SerializeField] public AssetReference RankingScreen = null;
		[SerializeField] public AssetReference EventHistoryTab = null;
		[SerializeField] public AssetReference PlainRewardsDialog = null;
		[SerializeField] public MilestoneStyleConfig MilestoneStyleConfig = null;
		[SerializeField] public MilestoneStyleConfig MilestoneStyleSmallConfig = null;
		[SerializeField] private ScriptableGuid _buttonSlot = null;
		[SerializeField] public Affix TitleAffix = null;
		[SerializeField] public Affix DescriptionAffix = null;
		[SerializeField] public Affix NoRankingAffix = null;
		[SerializeField] public LocalizationKey MilestoneDialogueTitle = null;
		[SerializeField] public LocalizationKey MilestoneDialogueDesc = null;
		[SerializeField] public LocalizationKey MilestoneDialogueAllianceDesc = null;
		[SerializeField] public LocalizationKey EventEndTitle = null;
		[SerializeField] public LocalizationKey EventEndDesc = null;
		[SerializeField] public LocalizationKey RankDisplay = null;
		[SerializeField] public LocalizationKey EventsKey = null;
		[SerializeField] public LocalizationKey EventMilestoneMailBodyKey = null;
		/// <summary>
		/// Its Id names a stat whose value is the minimum mining rig level that lets the
		/// first-session response activate the button even when the server reports no activation.
		/// </summary>
		[SerializeField] public WodIdAsset EventButtonDisplayMinMiningRigLevel = null;

		private ScheduledEventsSystem _scheduledEventsSystem;

		private MillenniumLocalizationSystem _localizationSystem;
		
		
		private ConsumablesSystem _consumablesSystem;
		private ConsumablePackHandler _consumablePackHandler;

		private Affixes _affixes;
		
		/// <summary>
		/// Set when a spawn event is sent and cleared on dispose, so AddEventButton never spawns a
		/// second widget into the same slot.
		/// </summary>
		private bool _buttonVisible;
		/// <summary>
		/// Created once in Start; the same instance is sent with both spawn and update events, and
		/// UpdateEventButton replaces only its ScheduledEvents list.
		/// </summary>
		private ScheduledEventButtonParameters _buttonParameters;

		/// <summary>
		/// Starts at the not-loaded sentinel, so the first GetEventButtonActivationTimestamp call
		/// reads the save.
		/// </summary>
		private long _eventButtonActivationTimestamp = EVENT_BUTTON_VALUE_NOT_LOADED;

		/// <summary>
		/// Fields are filled before the listeners are added, so no handler runs against unset
		/// systems or a null _buttonParameters. QueryEventButtonActivationTimestamp also triggers
		/// the lazy save read and asks the server only when no activation was stored.
		/// </summary>
		void Start()
		{
			_scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
			_scheduledEventsSystem.SetHelper(this);
			
			_localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
			_consumablesSystem = Systems.Get<ConsumablesSystem>();
			_consumablePackHandler = _consumablesSystem.GetHandler<ConsumablePackHandler>();
			
			_affixes = Systems.Get<IAffixesHolder>().Affixes;
			_buttonParameters = ScriptableObject.CreateInstance<ScheduledEventButtonParameters>();
			_buttonParameters.Action = ShowEventListScreen;
			QueryEventButtonActivationTimestamp();
			// An activation kept from an earlier session asks nothing of the server: the events
			// are asked for, so that their button shows again.
			if (ShouldShowEventButton())
			{
				_scheduledEventsSystem.QueryEvents();
			}

			// Every subscription made here is dropped again in OnDestroy.
			this.Listeners().Add<ScheduledEventProgressEvent>(OnScheduledEventProgressEvent)
				.Add<ServerScheduledEventEndEvent>(OnServerScheduledEventEndEvent)
				.Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent)
				.Add<ServerScheduledEventsFirstSessionQueryResponseEvent>(OnServerScheduledEventsFirstSessionQueryResponseEvent)
				.Add<ConnectionLostEvent>(OnConnectionLostEvent);
		}

		/// <summary>
		/// The flag check skips a dispose event when no widget was spawned.
		/// </summary>
		private void OnConnectionLostEvent(ConnectionLostEvent connectionLostEvent)
		{
			if (_buttonVisible)
			{
				DisposeEventButton();
			}
		}

		void OnDestroy()
		{
			this.Listeners().RemoveAll();
		}

		/// <summary>
		/// Progress notices open the milestone dialog with a progress bar, listing every milestone
		/// reward earned since the stored event was last updated.
		/// </summary>
		private void OnScheduledEventProgressEvent(ScheduledEventProgressEvent eventData)
		{
		    ScheduledEvent scheduledEvent = eventData.EventProgress.Event;
		    ScheduledEvent previousEvent = _scheduledEventsSystem.GetEvent(scheduledEvent.Id.Id);
		    
		    // The stored event is read before SetScheduledEvent replaces it, so this is the old
		    // total. With no stored event or ranking it is 0, and every milestone up to the new
		    // total is paid.
		    var pointsBefore = previousEvent != null && previousEvent.Ranking != null ? previousEvent.Ranking.EventPoints : 0;

		    _scheduledEventsSystem.SetScheduledEvent(scheduledEvent);

		    List<QuantityItemWod> rewards = GetProgressRewards(scheduledEvent.Id.EventCharacteristicWodId, pointsBefore, scheduledEvent.Ranking.EventPoints);
		    string title = GetTitle(scheduledEvent);
		    EventCharacteristicsWod eventCharacteristics = GetCharacteristics(scheduledEvent);
		    // Alliance events use their own description key; both keys receive the localized title
		    // as argument.
		    LocalizationKey message = eventCharacteristics.EventType == EventCharacteristicsType.Alliance ? MilestoneDialogueAllianceDesc : MilestoneDialogueDesc;
		    EventsManager.SendEvent(new OpenDialog().Set(RewardsDialog.AssetName, new ScheduledEventRewardDialogParameters(){
			    ScheduledEvent = scheduledEvent,
			    Title = MilestoneDialogueTitle.Text(title),
			    Message = message.Text(title),
			    Rewards = rewards,
			    ShowProgressBar = true }));

			// This sends a query only while the button is still not activated.
			QueryEventButtonActivationTimestamp();
		}
		
		/// <summary>
		/// An ended event shows a dialog only when a ranking reward exists for the final rank; a
		/// null lookup shows nothing.
		/// </summary>
		private void OnServerScheduledEventEndEvent(ServerScheduledEventEndEvent eventData)
		{
			var eventId = eventData.UpdateNotice.EndedEvent.EventCharacteristicWodId;
			var rank = eventData.UpdateNotice.Ranking.EventRank;
			var eventPoints = eventData.UpdateNotice.Ranking.EventPoints;
			
			ScheduledEventRankingRewardWod rankingRewardWod = _scheduledEventsSystem.GetRankingRewards(eventId, rank);
			if (rankingRewardWod != null)
			{
				List<QuantityItemWod> rankingRewards = _scheduledEventsSystem.Helper.GetRankingRewards(rankingRewardWod);
				string rankString = _localizationSystem.Text(RankDisplay, rank);
				string title = EventEndTitle.Text(rankString);
				string message = EventEndDesc.Text(rankString, eventPoints);
				
				// Only the id and ranking are filled, so this event carries no Timing and
				// IsEventRunning returns false for it.
				var endedEvent = new ScheduledEvent
				{
					Id = eventData.UpdateNotice.EndedEvent,
					Ranking = eventData.UpdateNotice.Ranking
				};

				_scheduledEventsSystem.Helper.ShowRewardsDialog(endedEvent, title, message, rankingRewards);
			}
		}

		private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
		{
			QueryEventButtonActivationTimestamp();
		}

		/// <summary>
		/// Activates the button when the server reports an earlier activation (seconds 0 or more)
		/// or the rig level meets the configured minimum. If neither holds, the timestamp stays -1
		/// and later queries keep asking.
		/// </summary>
		private void OnServerScheduledEventsFirstSessionQueryResponseEvent(ServerScheduledEventsFirstSessionQueryResponseEvent eventData)
		{
			var minConditionMiningRigLevel = Systems.Get<StatsSystem>().GetStatById(EventButtonDisplayMinMiningRigLevel.Id);
			var miningRigLevel = Systems.Get<MillenniumBuildingSystem>().GetMiningRigLevel();
			bool isMiningRigAboveMinLevel = miningRigLevel >= minConditionMiningRigLevel.Value;

			if (eventData.SecondsSinceEventButtonActivation >= 0 || isMiningRigAboveMinLevel)
			{
				// Clamping to 0 makes an activation granted only by rig level start now. Example:
				// now 1000 with 30 seconds gives 970; now 1000 with -1 and the rig high enough
				// gives 1000.
				_eventButtonActivationTimestamp = (long)TimestampUtil.CurrentTime - Math.Max(eventData.SecondsSinceEventButtonActivation, 0);
				string save = _eventButtonActivationTimestamp.ToString();
				// Stored as a string under the same key GetEventButtonActivationTimestamp reads
				// back in later sessions.
				Systems.Get<ISave>().Save("EventButtonActivationTimestamp", save);

				EventsManager.SendEvent(new EventButtonActivationTimestampUpdatedEvent().Set(_eventButtonActivationTimestamp));
				UpdateEventButton();
			}
		}

		public void ShowScheduledEventScreen(ScheduledEvent scheduledEvent)
		{
			EventsManager.SendEvent(new OpenScreen().Set(ScheduledEventScreen.AssetName, new ScheduledEventScreenParameters().Set(scheduledEvent)));
		}

		public void ShowRankingScreen(ScheduledEvent scheduledEvent)
		{
			EventsManager.SendEvent(new OpenScreen().Set(RankingScreen.AssetName, new ScheduledEventScreenParameters().Set(scheduledEvent)));
		}

		public void ShowEventInfoScreen(ScheduledEvent scheduledEvent)
		{
			EventsManager.SendEvent(new OpenScreen().Set(EventInfoScreen.AssetName, new ScheduledEventScreenParameters().Set(scheduledEvent)));
		}

		public void ShowEventListScreen()
		{
			EventsManager.SendEvent(new OpenScreen().Set(EventListScreen.AssetName, new ScreenWithTabsParameters()));
		}
		/// <summary>
		/// Opens the same list screen as ShowEventListScreen, but with the history tab selected.
		/// </summary>
		public void ShowEventHistoryTab()
		{
			EventsManager.SendEvent(new OpenScreen().Set(EventListScreen.AssetName, new ScreenWithTabsParameters().Set(EventHistoryTab.AssetName, null)));
		}

		public EventCharacteristicsWod GetCharacteristics(ScheduledEvent scheduledEvent)
		{
			return _scheduledEventsSystem.GetEventCharacteristics(scheduledEvent.Id.EventCharacteristicWodId);
		}

		/// <summary>
		/// The affix formats the characteristic name and the localization system resolves the
		/// result. Title and description differ only in the affix they pass.
		/// </summary>
		private string GetText(ScheduledEvent scheduledEvent, Affix affix)
		{
			return _localizationSystem.Text(affix.Format(GetCharacteristics(scheduledEvent).Name));
		}

		public string GetTitle(ScheduledEvent scheduledEvent)
		{
			return GetText(scheduledEvent, TitleAffix);
		}
		
		/// <summary>
		/// Same result as the ScheduledEvent overload, for callers that hold only the
		/// characteristic id.
		/// </summary>
		public string GetTitle(int scheduledEventCharacteristicWodId)
		{
			return _localizationSystem.Text(TitleAffix.Format(_scheduledEventsSystem.GetEventCharacteristics(scheduledEventCharacteristicWodId).Name));
		}
		
		public string GetDescription(ScheduledEvent scheduledEvent)
		{
			return GetText(scheduledEvent, DescriptionAffix);
		}

		public string GetIcon(ScheduledEvent scheduledEvent)
		{
			// The icon name is formatted by the icon affix but not passed through localization.
			return _affixes.Icon.Format(GetCharacteristics(scheduledEvent).Name);
		}

		/// <summary>
		/// SecondsRelativeToStart is counted at updateTime, so subtracting it gives the start.
		/// Example: updateTime 5000 and 300 seconds relative gives a start of 4700.
		/// </summary>
		public static double GetStartTime(ScheduledEvent scheduledEvent, double updateTime)
		{
			CodeContract.RequireNotNull(scheduledEvent);
			return updateTime - scheduledEvent.Timing.SecondsRelativeToStart;
		}

		/// <summary>
		/// Uses the stored model's UpdateTime when the system has one for this id; otherwise the
		/// current time, which makes the start now minus the relative seconds.
		/// </summary>
		public double GetStartTime(ScheduledEvent scheduledEvent)
		{
			CodeContract.RequireNotNull(scheduledEvent);

			ScheduledEventModel model = _scheduledEventsSystem.GetEventModel(scheduledEvent.Id.Id);
			var updateTime = model != null ? model.UpdateTime : TimestampUtil.CurrentTime;

			return GetStartTime(scheduledEvent, updateTime);
		}

		public double GetEndTime(ScheduledEvent scheduledEvent, double updateTime)
		{
			return GetStartTime(scheduledEvent, updateTime) + scheduledEvent.Timing.SecondsDuration;
		}

		public double GetEndTime(ScheduledEvent scheduledEvent)
		{
			return GetStartTime(scheduledEvent) + scheduledEvent.Timing.SecondsDuration;
		}	
		
		/// <summary>
		/// Both ends are inclusive, so an event counts as running at exactly its start and its end.
		/// A null event or null Timing gives false.
		/// </summary>
		public bool IsEventRunning(ScheduledEvent scheduledEvent)
		{
			if (scheduledEvent != null && scheduledEvent.Timing != null)
			{
				var time = TimestampUtil.CurrentTime;
				var start = GetStartTime(scheduledEvent);

				return (time >= start && time <= start + scheduledEvent.Timing.SecondsDuration);
			}

			return false;
		}

		/// <summary>
		/// Returns the first milestone whose cumulative requirement is not below the points, or
		/// null when every one is below. Example: milestones 100, 200, 300 with 150 points give
		/// 200; with 200 points also 200; with 350 points null. Ranking must be set here.
		/// </summary>
		public ScheduledEventMilestoneWod GetMilestone(ScheduledEvent scheduledEvent)
		{
			List<ScheduledEventMilestoneWod> milestones = _scheduledEventsSystem.GetMilestones(scheduledEvent.Id.EventCharacteristicWodId);
			int milestonesIndex = 0;
			for (; milestonesIndex < milestones.Count && milestones[milestonesIndex].CumulativePointsRequired < scheduledEvent.Ranking.EventPoints; ++milestonesIndex) ;
			return milestonesIndex < milestones.Count ? milestones[milestonesIndex] : null;
		}

		/// <summary>
		/// Milestones form consecutive blocks of NumberOfMilestonesPerSet. The block holding the
		/// milestone that GetMilestone would pick is returned, and a null ranking selects the first
		/// block. Example: 5 per set and index 7 give milestones 5 to 9, fewer if the list ends
		/// earlier. When all are passed, the list is empty.
		/// </summary>
		public List<ScheduledEventMilestoneWod> GetSet(ScheduledEvent scheduledEvent)
		{
			EventCharacteristicsWod eventCharacteristics = GetCharacteristics(scheduledEvent);
			List<ScheduledEventMilestoneWod> milestones = _scheduledEventsSystem.GetMilestones(eventCharacteristics.Id);

			int milestonesIndex = 0;
			for (; milestonesIndex < milestones.Count && scheduledEvent.Ranking != null && milestones[milestonesIndex].CumulativePointsRequired < scheduledEvent.Ranking.EventPoints; ++milestonesIndex) ;

			if (milestonesIndex < milestones.Count)
			{
				int milestonesPerSet = eventCharacteristics.NumberOfMilestonesPerSet;
				// Both operands are int, so the division already truncates before FloorToInt; the
				// block then starts at a multiple of the set size.
				int indexFirst = Mathf.FloorToInt(milestonesIndex / milestonesPerSet) * milestonesPerSet;
				var milestonesSet = new List<ScheduledEventMilestoneWod>(milestonesPerSet);
				for (int i = 0; i < milestonesPerSet && indexFirst + i < milestones.Count; i++)
				{
					milestonesSet.Add(milestones[indexFirst + i]);
				}
				return milestonesSet;
			}

			return new List<ScheduledEventMilestoneWod>(0);
		}
		
		/// <summary>
		/// Threshold indexes restart at 0 within the set, while their values stay cumulative point
		/// totals. A null ranking draws the bar at 0 points.
		/// </summary>
		public MilestoneProgressbarParameters GetMilestoneProgressBarParameters(ScheduledEvent scheduledEvent, MilestoneStyleConfig milestoneStyleConfig)
		{
			List<ScheduledEventMilestoneWod> milestones = GetSet(scheduledEvent);
			var thresholds = new List<IMilestoneThreshold>(milestones.Count);

			for (int i = 0; i < milestones.Count; ++i)
			{
				thresholds.Add(new MilestoneThreshold(i, milestones[i].CumulativePointsRequired));
			}

			var eventPoints = scheduledEvent.Ranking != null ? scheduledEvent.Ranking.EventPoints : 0L;
			return new MilestoneProgressbarParameters().Set(thresholds, eventPoints, milestoneStyleConfig);
		}

		/// <summary>
		/// Returns a per-unit rate, not a total. Thresholds are scanned in list order, and each one
		/// that quantity strictly exceeds sets the rate; the scan stops at the first one not
		/// exceeded. Example: thresholds 0→2 and 10→3 give 2 for quantity 10 and 3 for 11. It falls
		/// back to 1.0 when there are no characteristics or thresholds, or when the first threshold
		/// is not exceeded.
		/// </summary>
		public double GetHandInPointConversion(int eventWodId, long quantity)
		{
			var multiplier = 1.0;
			var eventChars = _scheduledEventsSystem.GetEventCharacteristics(eventWodId);
			if (eventChars != null && eventChars.PointConversionThresholds != null)
			{
				List<EventPointConversionThresholdsWod> conversionTresholds = eventChars.PointConversionThresholds;
				for (int i = 0; i < conversionTresholds.Count && quantity > conversionTresholds[i].HandInThreshold; i++)
				{
					multiplier = conversionTresholds[i].PointsPerUnit;
				}
			}
			return multiplier;
		}

		/// <summary>
		/// Ids with no consumable are treated as resources and come first, then plain consumables
		/// grouped by category and subcategory, then packs grouped by target resource. Groups
		/// follow Dictionary enumeration order. Within a group, InsertSorted keeps descending
		/// order: ids for resources and consumables, the pack's primary effect value for packs.
		/// Quantities are looked up from rewards.
		/// </summary>
		public List<QuantityItemWod> GetSortedList(Dictionary<int, double> rewards)
		{
			var result = new List<QuantityItemWod>();

			Dictionary<int, Dictionary<int, List<int>>> normalConsumables = new Dictionary<int, Dictionary<int, List<int>>>();
			Dictionary<int, List<int>> packs = new Dictionary<int, List<int>>();
			List<int> resources = new List<int>();

			foreach (int wodId in rewards.Keys)
			{
				ConsumableWod consumable = _consumablesSystem.GetConsumableByWod(wodId);
				if (consumable != null)
				{
					PackWod pack = _consumablePackHandler.GetPackWod(consumable.TargetContentWodId);
					if (pack != null)
					{
						if (!packs.TryGetValue(pack.PrimaryEffect.TargetResourceWodId, out List<int> wods))
						{
							wods = packs[pack.PrimaryEffect.TargetResourceWodId] = new List<int>();
						}
						// Compares each existing pack's primary effect value with this pack's
						// value, so bigger packs of one resource stay ahead.
						InsertSorted(ref wods, consumable.Id, (id) => GetPackResourceQuantity(id).CompareTo(pack.PrimaryEffect.Value));
					}
					else
					{
						if (!normalConsumables.TryGetValue(consumable.CategoryWodId, out Dictionary<int, List<int>> category))
						{
							category = normalConsumables[consumable.CategoryWodId] = new Dictionary<int, List<int>>();
						}
						if (!category.TryGetValue(consumable.SubCategoryWodId, out List<int> wods))
						{
							wods = category[consumable.SubCategoryWodId] = new List<int>();
						}
						InsertSorted(ref wods, consumable.Id, (id) => id.CompareTo(consumable.Id));
					}
				}
				else
				{
					InsertSorted(ref resources, wodId, (id) => id.CompareTo(wodId));
				}
			}
			
			for (int i = 0; i < resources.Count; ++i)
			{
				result.Add(new QuantityItemWod(resources[i], rewards[resources[i]]));
			}
			
			foreach (var category in normalConsumables.Values)
			{
				foreach (var subcategory in category.Values)
				{
					for (int i = 0; i < subcategory.Count; ++i)
					{
						result.Add(new QuantityItemWod(subcategory[i], rewards[subcategory[i]]));
					}
				}
			}
			
			foreach (var subcategory in packs.Values)
			{
				for (int i = 0; i < subcategory.Count; ++i)
				{
					result.Add(new QuantityItemWod(subcategory[i], rewards[subcategory[i]]));
				}
			}

			return result;
		}

		/// <summary>
		/// Only called for ids already placed in a pack list, so the consumable and pack lookups
		/// both resolved when that id was inserted.
		/// </summary>
		private long GetPackResourceQuantity(int id)
		{
			return _consumablePackHandler.GetPackWod(_consumablesSystem.GetConsumableByWod(id).TargetContentWodId).PrimaryEffect.Value;
		}

		/// <summary>
		/// Skips entries for which comparison is positive, meaning the entry is greater than the
		/// new value, and inserts before the first one that is not. This keeps lists in descending
		/// order, with a new value placed before any equal entries. Example: inserting 5, then 3,
		/// then 7 gives 7, 5, 3.
		/// </summary>
		private static void InsertSorted(ref List<int> list, int value, Func<int, int> comparison)
		{
			int i = 0;
			for (; i < list.Count && comparison.Invoke(list[i]) > 0; i++);
			list.Insert(i, value);
		}

		/// <summary>
		/// Sums duplicates: TryGetValue leaves 0 for a new id. Example: adding 10 then 5 of one id
		/// stores 15.
		/// </summary>
		private void AddReward(ref Dictionary<int, double> rewards, QuantityItemWod reward)
		{
			double quantity = 0;
			rewards.TryGetValue(reward.Id, out quantity);
			rewards[reward.Id] = quantity + reward.Quantity;
		}

		/// <summary>
		/// Consumable and stat rewards share one dictionary, so an id present in both lists is
		/// summed.
		/// </summary>
		private void AddRewards(ref Dictionary<int, double> rewards, ElroRia.Millennium.ScheduledEventRewardWod scheduledEventRewardWod)
		{
			for (int i = 0; i < scheduledEventRewardWod.RewardsConsumables.Count; ++i)
			{
				AddReward(ref rewards, scheduledEventRewardWod.RewardsConsumables[i]);
			}
			for (int i = 0; i < scheduledEventRewardWod.RewardsStats.Count; ++i)
			{
				AddReward(ref rewards, scheduledEventRewardWod.RewardsStats[i]);
			}
		}

		public List<QuantityItemWod> GetRankingRewards(ScheduledEventRankingRewardWod rankingReward)
		{
			Dictionary<int, double> rewards = new Dictionary<int, double>();
			AddRewards(ref rewards, rankingReward);
			return GetSortedList(rewards);
		}

		/// <summary>
		/// Loop direction does not matter, since amounts are summed per id and GetSortedList fixes
		/// the order. The characteristics must exist for eventWodId.
		/// </summary>
		public List<QuantityItemWod> GetProgressRewards(int eventWodId, long pointsBefore, long eventPoints)
		{
			EventCharacteristicsWod characteristics = _scheduledEventsSystem.GetEventCharacteristics(eventWodId);
			List<ScheduledEventMilestoneWod> milestones = _scheduledEventsSystem.GetMilestones(characteristics.Id);

			Dictionary<int, double> rewards = new Dictionary<int, double>();
			
			for (int i = milestones.Count - 1; i >= 0; --i)
			{
				var point = milestones[i].CumulativePointsRequired;
				// The lower bound is exclusive and the upper inclusive, so a milestone reached with
				// exactly the new point total is paid here, and one exactly at pointsBefore is not
				// paid again. Example: before 100, now 250, milestones 100, 200, 250 pay 200 and 250.
				if (point > pointsBefore && point <= eventPoints)
				{
					AddRewards(ref rewards, milestones[i]);
				}
			}

			return GetSortedList(rewards);
		}

		/// <summary>
		/// Unit-and-trap entries come before resource entries. Null characteristics give an empty
		/// list, and a null source list adds nothing.
		/// </summary>
		public List<IPointsPerWod> GetPointsPerWod(ScheduledEvent scheduledEvent)
		{
			EventCharacteristicsWod characteristics = GetCharacteristics(scheduledEvent);
			var result = new List<IPointsPerWod>();
			if (characteristics != null)
			{
				AddPointsPerWod(ref result, characteristics.EventPointsPerUnitAndTrap);
				AddPointsPerWod(ref result, characteristics.EventPointsPerResource);
			}
			return result;
		}
		
		public List<EventPointsPerPurchaseWod> GetPointsPerPurchase(ScheduledEvent scheduledEvent)
		{
			EventCharacteristicsWod characteristics = GetCharacteristics(scheduledEvent);
			return characteristics != null ? characteristics.EventPointsPerPurchase : new List<EventPointsPerPurchaseWod>(0);
		}

		private void AddPointsPerWod<T>(ref List<IPointsPerWod> pointsPerWod, List<T> eventPoints) where T : IPointsPerWod
		{
			for (int i = 0; eventPoints != null && i < eventPoints.Count; ++i)
			{
				pointsPerWod.Add(eventPoints[i]);
			}
		}

		/// <summary>
		/// Same rewards dialog asset as the progress dialog, but without the progress bar.
		/// </summary>
		public void ShowRewardsDialog(ScheduledEvent scheduledEvent, string title, string message, List<QuantityItemWod> rewards)
		{
			EventsManager.SendEvent(new OpenDialog().Set(RewardsDialog.AssetName, new ScheduledEventRewardDialogParameters()
			{
				ScheduledEvent = scheduledEvent,
				Title = title,
				Message = message,
				Rewards = rewards,
				ShowProgressBar = false
			}));
		}

		/// <summary>
		/// Differs from ShowRewardsDialog only in the dialog asset it opens.
		/// </summary>
		public void ShowPlainRewardsDialog(ScheduledEvent scheduledEvent, string title, string message, List<QuantityItemWod> rewards)
		{
			EventsManager.SendEvent(new OpenDialog().Set(PlainRewardsDialog.AssetName, new ScheduledEventRewardDialogParameters()
			{
				ScheduledEvent = scheduledEvent,
				Title = title,
				Message = message,
				Rewards = rewards,
				ShowProgressBar = false
			}));
		}

		public void ShowPointsDialog(ScheduledEvent scheduledEvent, string title, string message, List<IPointsPerWod> points)
		{
			EventsManager.SendEvent(new OpenDialog().Set(PointsDialog.AssetName, new ScheduledEventPointsDialogParameters()
			{
				ScheduledEvent = scheduledEvent,
				Title = title,
				Message = message,
				Points = points,
				ShowProgressBar = false
			}));
		}

		/// <summary>
		/// Asks the server only while not activated; once a timestamp of 0 or more is loaded or
		/// saved, no further queries are sent.
		/// </summary>
		private void QueryEventButtonActivationTimestamp()
		{
			if (GetEventButtonActivationTimestamp() == EVENT_BUTTON_NOT_ACTIVATED)
			{
				EventsManager.SendEvent(new QueryScheduledEventsFirstSessionEvent());
			}
		}

		/// <summary>
		/// The value is set to -1 before reading, so a missing or empty save leaves the button not
		/// activated. A stored string that does not parse leaves 0, because long.TryParse writes 0
		/// on failure, and 0 counts as activated.
		/// </summary>
		public long GetEventButtonActivationTimestamp()
		{
			if (_eventButtonActivationTimestamp == EVENT_BUTTON_VALUE_NOT_LOADED)
			{
				_eventButtonActivationTimestamp = EVENT_BUTTON_NOT_ACTIVATED;

				string save = string.Empty;
				Systems.Get<ISave>().Load<string>("EventButtonActivationTimestamp", ref save);

				if (!string.IsNullOrEmpty(save))
				{
					long.TryParse(save, out _eventButtonActivationTimestamp);
				}
			}

			return _eventButtonActivationTimestamp;
		}

		/// <summary>
		/// Also triggers the lazy save read on its first call.
		/// </summary>
		public bool ShouldShowEventButton()
		{
			return GetEventButtonActivationTimestamp() >= 0;
		}

		private void AddEventButton()
		{
			if (!_buttonVisible)
			{
				_buttonVisible = true;
				EventsManager.SendEvent(new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters));
			}
		}

		/// <summary>
		/// Sends the dispose event whether or not a widget exists, and clearing the flag lets the
		/// next AddEventButton spawn again.
		/// </summary>
		private void DisposeEventButton()
		{
			_buttonVisible = false;
			EventsManager.SendEvent(new DisposeHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid));
		}

		/// <summary>
		/// With no events, the widget is disposed. Otherwise a hidden button spawns only once
		/// activated, and a visible one is refreshed through the shared parameters object. Hidden,
		/// not-activated buttons stay hidden even when events exist.
		/// </summary>
		public void UpdateEventButton()
		{
			List<ScheduledEvent> scheduledEvents = _scheduledEventsSystem.GetEvents();
			if (scheduledEvents.Count <= 0)
			{
				DisposeEventButton();
				return;
			}

			_buttonParameters.ScheduledEvents = scheduledEvents;

			if (!_buttonVisible)
			{
				if (ShouldShowEventButton())
				{
					AddEventButton();
				}
			}
			else
			{
				EventsManager.SendEvent(new UpdateHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters));
			}
		}
	}
}
