/*
 * Drives the HUD chest button and the local notifications for timed special chests and daily
 * quests. On Awake it wires the button actions, registers UpdateSpecialChests with UpdatesManager
 * and adds event listeners, then queries the server. Each ServerSpecialChestUpdatedEvent stores
 * and sorts the chest list, reschedules notifications and refreshes the button.
 * UpdateSpecialChests queries again once a chest timer has passed, but no sooner than
 * MIN_POLL_TIME after the last query.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Quest.Events;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Network.Utils;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class SpecialChestManager : MonoBehaviour
	{
		
		/// <summary>
		/// Minimum gap between two queries, measured in TimestampUtil.CurrentTime units, the same
		/// units the code adds SecondsUntilCollect to.
		/// </summary>
		private const double MIN_POLL_TIME = 90f;

		[SerializeField]
		private ChestButtonParameters _specialChestParameters;

		[SerializeField]
		private ChestButtonParameters _dailyChestParameters;

		[SerializeField]
		private ScriptableGuid _buttonSlot;

		[SerializeField]
		private AssetReference _specialChestDialog;

		[SerializeField]
		private AssetReference _dailyQuestScreen;

		[SerializeField]
		private WodIdAsset _warningRemainingTime;

		[SerializeField]
		private WodIdAsset _minMiningRigLevel;

		/// <summary>
		/// Daily chest threshold set in the inspector, separate from the special chest threshold,
		/// which is read from a game constant.
		/// </summary>
		[SerializeField]
		private int _minMiningRigLevelForDailyQuest = 6;

		/// <summary>
		/// Delays for generic chest reminders; they take notification ids 0 to Length-1, and
		/// chest-specific notifications are numbered after them.
		/// </summary>
		[SerializeField]
		private long[] _notificationDelays;

		[Header("Notifications")]
		[SerializeField]
		private WodIdAsset _notificationSpecialChestAvailable;

		[SerializeField]
		private WodIdAsset _notificationUnknownSpecialChestAvailable;

		private double _lastPollTime;

		/// <summary>
		/// Time the current chest list arrived; every SecondsUntilCollect is counted from this
		/// moment.
		/// </summary>
		private double _updateTime;

		private List<SpecialChest> _specialChests;

		private bool _hasButton;

		/// <summary>
		/// Set when a query is sent and cleared only in OnServerSpecialChestUpdatedEvent, which
		/// blocks overlapping queries.
		/// </summary>
		private bool _waitingServerSpecialChestUpdate;

		private ConsumablesSystem _consumablesSystem;

		/// <summary>
		/// Stays false until the first server response, so UpdateButton does nothing before the
		/// chest list is known.
		/// </summary>
		private bool _isChestInitialized;

		/// <summary>
		/// Listeners are added before the first query is sent, so the response event is not missed.
		/// </summary>
		public void Awake()
		{
			_specialChestParameters.Action = OnSpecialChestPressed;
			_dailyChestParameters.Action = OnDailyChestPressed;
			_consumablesSystem = Systems.Get<ConsumablesSystem>();
			this.AddListeners();
			ServerUpdateSpecialChests();
		}

		private void Destroy()
		{
			this.RemoveListeners();
		}

		private void OnDestroy()
		{
			Destroy();
		}

		private void AddListeners()
		{
			UpdatesManager.AddUpdate(UpdateSpecialChests);
			this.Listeners()
				.Add<ServerSpecialChestUpdatedEvent>(OnServerSpecialChestUpdatedEvent)
				.Add<QuestsUpdatedEvent>(delegate
                {
                    UpdateButton();
                })
				.Add<DailyQuestLootboxCollectedEvent>(delegate
                {
                    UpdateButton();
                })
				.Add<BuildingsUpdatedEvent>(delegate
                {
                    UpdateButton();
                });
		}

		private void RemoveListeners()
		{
			UpdatesManager.RemoveUpdate(UpdateSpecialChests);
			this.Listeners().RemoveAll();
		}

		private void OnServerSpecialChestUpdatedEvent(ServerSpecialChestUpdatedEvent eventData)
		{
			_isChestInitialized = true;
			_waitingServerSpecialChestUpdate = false;
			_updateTime = TimestampUtil.CurrentTime;
			_specialChests = eventData.SpecialChests;
			// Sorts the event's list in place by ascending SecondsUntilCollect, so index 0 is the
			// soonest chest and index 1 the next one.
			_specialChests.Sort((SpecialChest specialChest1, SpecialChest specialChest2) => specialChest1.SecondsUntilCollect.CompareTo(specialChest2.SecondsUntilCollect));
			// Clears pending special chest notifications before all of them are scheduled again
			// from the new list.
			EventsManager.SendEvent(new CancelLocalNotificationEvent(LocalNotificationType.SPECIAL_CHEST));
			// With two delays and three chests, the chests get ids 2, 3 and 4 and the delays get 0
			// and 1.
			for (int i = 0; i < _specialChests.Count; i++)
			{
				AddLocalNotification(_specialChests[i], (short)(_notificationDelays.Length + i));
			}
			for (int j = 0; j < _notificationDelays.Length; j++)
			{
				AddLocalNotification(_notificationDelays[j], (short)j);
			}
			UpdateButton();
		}

		private void UpdateButton()
		{
			if (!_isChestInitialized)
			{
				return;
			}
			if (!ShouldShowSpecialChest())
			{
				if (_hasButton)
				{
					DisposeButton();
				}
				return;
			}
			QuestDailyQuestHandler dailyQuestHandler = Systems.Get<QuestsSystem>().DailyQuestHandler;
			ChestButtonParameters chestButtonParameters = _specialChestParameters;
			// A first chest at zero seconds or less is ready, so the special chest button is shown
			// open, and a second chest, if there is one, sets the countdown. Example: _updateTime
			// 1000, a second chest at 3600 and a warning constant of 300 give EndTime 4600 and
			// WarningTime 4300.
			if (_specialChests != null && _specialChests.Count > 0 && _specialChests[0].SecondsUntilCollect <= 0L)
			{
				if (_specialChests.Count > 1)
				{
					chestButtonParameters.EndTime = _updateTime + _specialChests[1].SecondsUntilCollect;
					chestButtonParameters.WarningTime = chestButtonParameters.EndTime - GetWarningTime();
				}
				chestButtonParameters.Open = true;
			}
			else
			{
				// Otherwise the daily chest is shown only when the rig level is high enough, and
				// not when the loot is gone and every daily quest is finished; in that case the
				// button is removed.
				if (!ShouldShowDailyChest() || (!dailyQuestHandler.IsLootAvailable && dailyQuestHandler.AreAllDailyQuestsFinished))
				{
					DisposeButton();
					return;
				}
				chestButtonParameters = _dailyChestParameters;
				// Each of the first three active quests sets its slot to Collected if finished,
				// Complete if completed, otherwise Incomplete; the chest opens once all daily
				// quests are completed.
				chestButtonParameters.Steps = new ChestButtonStepState[3];
				List<int> activeDailyQuestIds = dailyQuestHandler.GetActiveDailyQuestIds();
				for (int i = 0; i < activeDailyQuestIds.Count && i < 3; i++)
				{
					ChestButtonStepState state = ChestButtonStepState.Incomplete;
					if (dailyQuestHandler.IsQuestFinished(activeDailyQuestIds[i]))
					{
						state = ChestButtonStepState.Collected;
					}
					else if (dailyQuestHandler.IsQuestCompleted(activeDailyQuestIds[i]))
					{
						state = ChestButtonStepState.Complete;
					}
					chestButtonParameters.Steps[i] = state;
				}
				chestButtonParameters.Open = dailyQuestHandler.AreAllDailyQuestsCompleted;
			}
			// The first display spawns the widget in the configured slot, and later calls update
			// it in place.
			if (!_hasButton)
			{
				_hasButton = true;
				EventsManager.SendEvent(new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, chestButtonParameters));
			}
			else
			{
				EventsManager.SendEvent(new UpdateHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, chestButtonParameters));
			}
		}

		private void DisposeButton()
		{
			_hasButton = false;
			EventsManager.SendEvent(new DisposeHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid));
		}

		private bool ShouldShowSpecialChest()
		{
			// The game constant's value is truncated to an int before it is compared with the
			// mining rig level.
			int minMiningRigLevel = (int)Systems.Get<MillenniumStatsSystem>().StatsMetadata.GetGameConstantValueStat(_minMiningRigLevel.Id).Value;
			return Systems.Get<MillenniumBuildingSystem>().GetMiningRigLevel() >= minMiningRigLevel;
		}

		private bool ShouldShowDailyChest()
		{
			return Systems.Get<MillenniumBuildingSystem>().GetMiningRigLevel() >= _minMiningRigLevelForDailyQuest;
		}

		private double GetWarningTime()
		{
			StatsMetadata statsMetadata = Systems.Get<MillenniumStatsSystem>().StatsMetadata;
			return statsMetadata.GetGameConstantValueStat(_warningRemainingTime.Id).Value;
		}

		private void OnSpecialChestPressed()
		{
			SpecialChest specialChest = _specialChests[0];
			// Without a second chest the dialog gets double.MaxValue as its end time. The handler
			// reads index 0, so it expects at least one chest, which is the case whenever the
			// special button is shown open.
			double endTime = (_specialChests.Count <= 1) ? 1.7976931348623157E+308 : (_updateTime + _specialChests[1].SecondsUntilCollect);
			SpecialChestDialogParameters spawnData = new SpecialChestDialogParameters().Set(specialChest.Id, specialChest.Reward, endTime);
			EventsManager.SendEvent(new OpenDialog().Set(_specialChestDialog.AssetName, spawnData, false));
		}

		private void OnDailyChestPressed()
		{
			EventsManager.SendEvent(new OpenScreen().Set(_dailyQuestScreen.AssetName, null));
		}

		private void ServerUpdateSpecialChests()
		{
			_lastPollTime = TimestampUtil.CurrentTime;
			_waitingServerSpecialChestUpdate = true;
			EventsManager.SendEvent(new SpecialChestQueryEvent());
		}

		private void UpdateSpecialChests()
		{
			if (_specialChests != null)
			{
				double currentTime = TimestampUtil.CurrentTime;
				// A chest is due once its time from _updateTime has passed: with _updateTime 1000,
				// a first chest at 120 and a current time of 1130, 1130 > 1120. A first chest
				// already at zero or less is not counted, since it can already be collected.
				bool firstChestDue = _specialChests.Count > 0 && _specialChests[0].SecondsUntilCollect > 0L && currentTime > _updateTime + _specialChests[0].SecondsUntilCollect;
				bool secondChestDue = _specialChests.Count > 1 && currentTime > _updateTime + _specialChests[1].SecondsUntilCollect;
				// A query also needs none already waiting and more than MIN_POLL_TIME since the
				// last one; before the first response the list is null, so no query is sent from
				// here.
				if (!_waitingServerSpecialChestUpdate && currentTime - _lastPollTime > MIN_POLL_TIME && (firstChestDue || secondChestDue))
				{
					ServerUpdateSpecialChests();
				}
			}
		}

		private void AddLocalNotification(SpecialChest specialChest, short id)
		{
			// Scheduled only when the special chest rig level is reached; it fires after the
			// chest's SecondsUntilCollect and shows the reward amount and its localized name.
			if (ShouldShowSpecialChest())
			{
				EventsManager.SendEvent(new ScheduleLocalNotificationEvent().Set(_notificationSpecialChestAvailable.Id, LocalNotificationType.SPECIAL_CHEST, specialChest.SecondsUntilCollect, specialChest.Reward.Amount, _consumablesSystem.GetLocalizedLongName(specialChest.Reward.WodId)).SetId(id));
			}
		}

		private void AddLocalNotification(long delay, short id)
		{
			if (ShouldShowSpecialChest())
			{
				EventsManager.SendEvent(new ScheduleLocalNotificationEvent().Set(_notificationUnknownSpecialChestAvailable.Id, LocalNotificationType.SPECIAL_CHEST, delay).SetId(id));
			}
		}
	}
}
