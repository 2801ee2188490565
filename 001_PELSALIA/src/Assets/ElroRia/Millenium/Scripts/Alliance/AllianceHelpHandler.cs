/*
 * Keeps the client's list of alliance help requests in step with server events and turns changes
 * in it into UI events, notifications and floating help button updates. Server events either
 * replace the whole list or patch a single entry, and before each change the player's own requests
 * are snapshotted so that growth in their helper lists can be reported as help received. A count
 * of requests from other members decides whether the floating button is spawned, updated or
 * disposed. Per-task timestamps and a registered update callback drop requests locally once their
 * remaining seconds have run out. Reward lookups by mining rig level read the game config.
 */
using System;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Alliance.Metadata;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Millenium.Buildings;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using Com.Elroria.Millennium.Protobuf.Player;

#pragma warning disable 693

namespace Assets.ElroRia.Millenium.Scripts.Alliance
{
	public class AllianceHelpHandler : AllianceHandler
	{
		// List of all alliance helps currently up for help from the alliance members
		private List<AllianceHelp> _allianceHelps;
		/// <summary>
		/// Snapshot of the player's own requests, rebuilt by GetOwnPlayerHelpRequests;
		/// CheckForHelpReceived compares incoming helps against it, so it must be rebuilt before
		/// the list changes.
		/// </summary>
		private readonly List<AllianceHelp> _ownAllianceHelpRequests;
		/// <summary>
		/// Rebuilt by GetOtherPlayerHelpRequests; GetOtherAllianceHelpCount reports its size as of
		/// that last rebuild.
		/// </summary>
		private readonly List<AllianceHelp> _otherAllianceHelpRequests;
		/// <summary>
		/// Local time at which server data for each task id was last received, used by
		/// UpdateAllianceHelpTasks to count down remaining seconds without waiting for the server.
		/// </summary>
		private readonly Dictionary<long, DateTime> _timeAtLastAllianceHelpUpdate = new Dictionary<long, DateTime>();
		/// <summary>
		/// Number of requests in _allianceHelps made by other members, excluding the player's own;
		/// it is the value that decides whether the floating help button is shown.
		/// </summary>
		private int _allianceHelpCounter;

		/// <summary>
		/// Daily Bar FundsLoyalty for alliance
		/// </summary>
		public DailyAllianceHelpBar DailyFundsloyaltyHelpBar { get; set; }

		/// <summary>
		/// DateTime of DailyHelpBar Reset
		/// </summary>
		public DateTime HelpBarResetDateTime { get; set; }

		/// <summary>
		/// Gets whether or not the help button is currently visible on the floating action button
		/// </summary>
		public bool HelpButtonVisible { get; private set; }

	    public AllianceHelpHandler()
		{
			_allianceHelps = new List<AllianceHelp>();

			_ownAllianceHelpRequests = new List<AllianceHelp>();
			_otherAllianceHelpRequests = new List<AllianceHelp>();

			DailyFundsloyaltyHelpBar = new DailyAllianceHelpBar();
		}

		#region Handler overrides

		/// <summary>
		/// Resets all local state, hides the floating button by passing 0 and unregisters the
		/// countdown callback before the base class clears its own data.
		/// </summary>
		public override void ClearData()
		{
			_ownAllianceHelpRequests.Clear();
			_otherAllianceHelpRequests.Clear();
			_allianceHelps.Clear();

			_allianceHelpCounter = 0;
			HelpBarResetDateTime = DateTime.Now;
			UpdateFloatingHelpButton(0);
			_timeAtLastAllianceHelpUpdate.Clear();
			UpdatesManager.RemoveUpdate(UpdateAllianceHelpTasks);

			base.ClearData();

		}

		/// <summary>
		/// Every listener added here has a matching removal in RemoveListeners; both lists must be
		/// kept in step when events are added.
		/// </summary>
		public override void AddListeners()
		{
			base.AddListeners();
			EventsManager.AddListener<ServerAllianceHelpFailedEvent>(OnServerAllianceHelpFailedEvent);
			EventsManager.AddListener<HelpAllianceMembersEvent>(OnHelpAllianceMembersEvent);
			EventsManager.AddListener<ServerDailyFundsLoyalityUpdatedEvent>(OnServerDailyFundsLoyalityUpdatedEvent);
			EventsManager.AddListener<ServerAllianceHelpUpdatedEvent>(OnServerAllianceHelpUpdatedEvent);
			EventsManager.AddListener<ServerSingleAllianceHelpUpdatedEvent>(OnServerSingleAllianceHelpUpdatedEvent);
			EventsManager.AddListener<RemoveAllianceHelpOfPlayerIdEvent>(OnRemoveAllianceHelpOfPlayerIdEvent);
			EventsManager.AddListener<RemoveAllianceHelpOfPlayerIdsEvent>(OnRemoveAllianceHelpOfPlayerIdsEvent);
			EventsManager.AddListener<ServerSoughtForAllianceHelpEvent>(OnServerSoughtForAllianceHelpEvent);
		}

		public override void RemoveListeners()
		{
			base.RemoveListeners();
			EventsManager.RemoveListener<ServerAllianceHelpFailedEvent>(OnServerAllianceHelpFailedEvent);
			EventsManager.RemoveListener<HelpAllianceMembersEvent>(OnHelpAllianceMembersEvent);
			EventsManager.RemoveListener<ServerDailyFundsLoyalityUpdatedEvent>(OnServerDailyFundsLoyalityUpdatedEvent);
			EventsManager.RemoveListener<ServerAllianceHelpUpdatedEvent>(OnServerAllianceHelpUpdatedEvent);
			EventsManager.RemoveListener<ServerSingleAllianceHelpUpdatedEvent>(OnServerSingleAllianceHelpUpdatedEvent);
			EventsManager.RemoveListener<RemoveAllianceHelpOfPlayerIdEvent>(OnRemoveAllianceHelpOfPlayerIdEvent);
			EventsManager.RemoveListener<RemoveAllianceHelpOfPlayerIdsEvent>(OnRemoveAllianceHelpOfPlayerIdsEvent);
			EventsManager.RemoveListener<ServerSoughtForAllianceHelpEvent>(OnServerSoughtForAllianceHelpEvent);
		}

		#endregion

		#region public methods

		/// <summary>
		/// Clearing the flag makes the next UpdateFloatingActionButton call spawn a new button
		/// instead of sending an update for one that may no longer exist.
		/// </summary>
		public void ResetOnReconnection_System()
		{
			HelpButtonVisible = false;
		}

		/// <summary>
		/// The setter swaps in a list without recalculating the counter, timestamps or button
		/// state.
		/// </summary>
		public @List<AllianceHelp> AllianceHelps
		{
			get { return _allianceHelps; }
			set { _allianceHelps = value; }
		}

		/// <summary>
		/// Handles a full replacement of the help list, and the steps must run in this order.
		/// </summary>
		public void OnServerAllianceHelpUpdatedEvent(ServerAllianceHelpUpdatedEvent eventData)
		{
			var playerId = Systems.Get<AccountSystem>().PlayerId;
			// Must run before _allianceHelps is replaced: it snapshots own requests from the old
			// list, and after the assignment old and new entries would be the same objects and no
			// growth would be found.
			CheckForHelpReceived(eventData.Helps, playerId);

			UpdatesManager.RemoveUpdate(UpdateAllianceHelpTasks);
			_allianceHelps = eventData.Helps;
			UpdateAllianceHelpCounter(playerId);

			//If there are no more helps left (apart from own) disable the floating help button to open the alliance help panel
			UpdateFloatingActionButton(_allianceHelpCounter > 0);

			// Restamps every task with the current time, clearing older stamps, and re-registers
			// the countdown callback when the list is not empty.
			UpdateAllAllianceHelpLastTimeUpdated(_allianceHelps);
			EventsManager.SendEvent<AllianceHelpUpdatedEvent>(null);
		}

		/// <summary>
		/// Patches one help entry; the own-request snapshot is taken before
		/// UpdateSingleAllianceHelp so the incoming entry is compared against its previous state.
		/// </summary>
		private void OnServerSingleAllianceHelpUpdatedEvent(ServerSingleAllianceHelpUpdatedEvent eventData)
		{
			var playerId = Systems.Get<AccountSystem>().PlayerId;

			GetOwnPlayerHelpRequests();
			if (CheckForHelpReceived(eventData.AllianceHelp, playerId))
			{
				EventsManager.SendEvent(new OwnAllianceHelpsUpdatedEvent().Set(new List<AllianceHelp> { eventData.AllianceHelp }));
			}

			UpdateSingleAllianceHelp(eventData.AllianceHelp);
			UpdateAllianceHelpCounter(playerId);

			//If there are no more helps left (apart from own) disable the floating help button to open the alliance help panel
			UpdateFloatingActionButton(_allianceHelpCounter > 0);

			// Only this task's timestamp is refreshed; passing false keeps the stamps of all other
			// tasks.
			UpdateAllAllianceHelpLastTimeUpdated(new List<AllianceHelp> { eventData.AllianceHelp }, false);

			EventsManager.SendEvent<AllianceHelpUpdatedEvent>(null);
		}

		/// <summary>
		/// Reports the player's own requests that have not yet received any help, taken from the
		/// event's full list rather than the stored one.
		/// </summary>
		private void OnServerSoughtForAllianceHelpEvent(ServerSoughtForAllianceHelpEvent eventData)
		{
			var playerId = Systems.Get<AccountSystem>().PlayerId;
			var ownAllianceBoostsList = new List<AllianceHelp>();

			for (var index = 0; index < eventData.AllAllianceHelps.Count; index++)
			{
				var allianceHelp = eventData.AllAllianceHelps[index];
				if (playerId == allianceHelp.AllianceMemberId && allianceHelp.HelpBar.ReceivedHelp == 0)
				{
					ownAllianceBoostsList.Add(allianceHelp);
				}
			}

			EventsManager.SendEvent(new OwnAllianceHelpsUpdatedEvent().Set(ownAllianceBoostsList));
		}

		/// <summary>
		/// If there is an additional help send by an alliance member the help counter for the receiver help panel has to be updated
		/// </summary>
		/// <param name="allAllianceHelps"> All alliance helps</param>
		/// <param name="playerId"> Own playerId</param>
		private void CheckForHelpReceived(@List<AllianceHelp> allAllianceHelps, long playerId)
		{
			// One snapshot serves every entry in the loop because all of them are compared against
			// the list as it was before this update.
			GetOwnPlayerHelpRequests();
			var updatedAllianceHelps = new List<AllianceHelp>();
			for (var index = 0; index < allAllianceHelps.Count; index++)
			{
				var newAllianceHelp = allAllianceHelps[index];
				if (CheckForHelpReceived(newAllianceHelp, playerId))
				{
					updatedAllianceHelps.Add(newAllianceHelp);
				}
			}

			if (updatedAllianceHelps.Count > 0)
			{
				EventsManager.SendEvent(new OwnAllianceHelpsUpdatedEvent().Set(updatedAllianceHelps));
			}
		}

		/// <summary>
		/// Only the player's own requests are checked. The task types are tested in the order
		/// hospital, research, building, and the first one present decides which earlier request is
		/// looked up by task id. A request with no earlier snapshot, such as a newly created one,
		/// returns false.
		/// </summary>
		private bool CheckForHelpReceived(AllianceHelp allianceHelp, long playerId)
		{
			//Help receive can be only checked for own tasks
			if (allianceHelp.AllianceMemberId == playerId)
			{
				if (allianceHelp.HospitalsTask != null)
				{
					var oldAllianceHelp = _ownAllianceHelpRequests.Find(help => help.HospitalsTask != null && help.HospitalsTask.Id == allianceHelp.HospitalsTask.Id);

					return CheckForHelpBarDifference(oldAllianceHelp, allianceHelp);
				}
				if (allianceHelp.ResearchTask != null)
				{
					var oldAllianceHelp = _ownAllianceHelpRequests.Find(help => help.ResearchTask != null && help.ResearchTask.Id == allianceHelp.ResearchTask.Id);

					return CheckForHelpBarDifference(oldAllianceHelp, allianceHelp);
				}
				if (allianceHelp.BuildingTask != null)
				{
					var oldAllianceHelp = _ownAllianceHelpRequests.Find(help => help.BuildingTask != null && help.BuildingTask.Id == allianceHelp.BuildingTask.Id);

					return  CheckForHelpBarDifference(oldAllianceHelp, allianceHelp);
				}
			}

			return false;
		}

		/// <summary>
		/// Compares helper id lists between the snapshot and the new state. A growth of three or
		/// more sends a single notification carrying the total helper count. Otherwise one
		/// notification per newly seen helper id is sent. Returns true only if the helper list
		/// grew.
		/// </summary>
		private bool CheckForHelpBarDifference(AllianceHelp oldAllianceHelp, AllianceHelp newAllianceHelp)
		{
			if (oldAllianceHelp != null)
			{
				// Example: 4 helpers before and 7 now gives 3, which takes the single summary
				// notification path.
				var helpReceived = newAllianceHelp.HelpBar.AllianceHelpers.Count - oldAllianceHelp.HelpBar.AllianceHelpers.Count;
				if (helpReceived > 2)
				{
					//More than two helps send at once
					EventsManager.SendEvent(new NotificationEvent(AllianceSystem.NotificationAllianceHelpReceived.Id, newAllianceHelp.HelpBar.AllianceHelpers.Count));
				}
				else
				{
					var helperIds = new List<long>();
					var helperUpdateRequested = false;

					// Any id missing from the old list counts as new, so notifications can be
					// produced here even when the helper count stays the same or drops.
					for (int index = 0; index < newAllianceHelp.HelpBar.AllianceHelpers.Count; index++)
					{
						var allianceMemberId = newAllianceHelp.HelpBar.AllianceHelpers[index];

						//Get the new added alliance members for notification text generation
						if (!oldAllianceHelp.HelpBar.AllianceHelpers.Contains(allianceMemberId))
						{
							helperIds.Add(allianceMemberId);

							//If alliance helper does not exist, update alliance members and generate notification after member data has been updated
							var player = Systems.Get<TrackerSystem>().Get<Player>(allianceMemberId);
							// A helper unknown to the tracker makes the names unresolvable, so one
							// member query is sent for the whole loop, and the notifications are
							// built when it completes, using this same list of helper ids.
							if (player == null && !helperUpdateRequested)
							{
								helperUpdateRequested = true;
								Systems.Get<ISendCommand>().SendCommand(new GetAllianceMembersQueryCommand(Systems.Get<AllianceSystem>().AllianceId)).Then(() =>
								{
									CreateAllianceHelpReceivedNotifications(helperIds);
								});
							}
						}
					}

					//Produce notifications for all new added members
					if (!helperUpdateRequested)
						CreateAllianceHelpReceivedNotifications(helperIds);
				}

				if (newAllianceHelp.HelpBar.AllianceHelpers.Count - oldAllianceHelp.HelpBar.AllianceHelpers.Count > 0)
				{
					return true;
				}

			}
			return false;
		}


		/// <summary>
		/// Sends one notification per helper, using the name resolved through the world map helper.
		/// </summary>
		private void CreateAllianceHelpReceivedNotifications(IList<long> helperIds)
		{
			for (int i = 0; i < helperIds.Count; i++)
			{
				var helperName = Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(helperIds[i], true);
				EventsManager.SendEvent(new NotificationEvent(AllianceSystem.NotificationAllianceHelpReceived.Id, helperName));
			}
		}

		/// <summary>
		/// Does nothing when the alliance helper is absent. Passing true spawns the button the
		/// first time and afterwards only sends updates, with HelpButtonVisible tracking which case
		/// applies. Passing false disposes the button.
		/// </summary>
		private void UpdateFloatingActionButton(bool containsOtherPlayerHelp)
		{
			if (AllianceSystem.AllianceHelper)
			{
				string floatingActionButtonGuid = AllianceSystem.AllianceHelper.AllianceHelpButtonSlot.Guid;

				if (containsOtherPlayerHelp)
				{
					FloatingActionButtonDefaultParameters parameters = AllianceSystem.AllianceHelper.AllianceHelpButtonParameters;

					if (!HelpButtonVisible)
					{
						// The click action is attached only when the button is spawned; later
						// updates reuse the same parameters object.
						parameters.Action = OpenAllianceHelpScreen;
						EventsManager.SendEvent(new SpawnHudFloatingActionWidgetEvent().Set(floatingActionButtonGuid, parameters));
						HelpButtonVisible = true;
					}
					else
					{
						EventsManager.SendEvent(new UpdateHudFloatingActionWidgetEvent().Set(floatingActionButtonGuid, parameters));
					}
				}
				else
				{
					EventsManager.SendEvent(new DisposeHudFloatingActionWidgetEvent().Set(floatingActionButtonGuid));
					HelpButtonVisible = false;
				}
			}
		}

		/// <summary>
		/// Recounts from scratch, so the result matches the current list whatever the earlier
		/// counter value was.
		/// </summary>
		private void UpdateAllianceHelpCounter(long playerId)
		{
			List<AllianceHelp> otherMemberHelps = _allianceHelps.FindAll(help => help.AllianceMemberId != playerId);
			_allianceHelpCounter = otherMemberHelps.Count;
		}

		public void OnServerDailyFundsLoyalityUpdatedEvent(ServerDailyFundsLoyalityUpdatedEvent eventData)
		{
			DailyFundsloyaltyHelpBar = eventData.DailyFundsloyaltyHelpBar;
			// The reset moment is turned into an absolute local time; for example, 3600 seconds
			// received now puts the reset one hour from now.
			HelpBarResetDateTime = DateTime.Now.AddSeconds(eventData.DailyFundsloyaltyHelpBar.SecondsUntilReset);

			EventsManager.SendEvent<DailyFundsLoyalityUpdatedEvent>(null);
		}

		public void OnServerAllianceHelpFailedEvent(ServerAllianceHelpFailedEvent eventData)
		{
			RemoveHelpByTaskId(eventData.TaskFailed.TaskId);
		}

		/// <summary>
		/// If a list of tasks is helped by an alliance member, all alliance helps with this taskId are removed.
		/// </summary>
		private void OnHelpAllianceMembersEvent(HelpAllianceMembersEvent eventData)
		{
			for (int i = 0; i < eventData.TaskWodIds.Count; i++)
			{
				var allianceHelp = FindAllianceHelp(eventData.TaskWodIds[i]);
				if (allianceHelp != null)
					AllianceHelps.Remove(allianceHelp);
			}

			EventsManager.SendEvent<AllianceHelpUpdatedEvent>(null);
		}

		private void OnRemoveAllianceHelpOfPlayerIdEvent(RemoveAllianceHelpOfPlayerIdEvent eventData)
		{
			var playerId = Systems.Get<AccountSystem>().PlayerId;
			RemoveAllianceHelpsOfPlayerId(eventData.PlayerId, playerId);

			//If there are no more helps left (apart from own) disable the floating help button to open the alliance help panel
			UpdateFloatingActionButton(_allianceHelpCounter > 0);

			EventsManager.SendEvent<AllianceHelpUpdatedEvent>(null);
		}

		private void OnRemoveAllianceHelpOfPlayerIdsEvent(RemoveAllianceHelpOfPlayerIdsEvent eventData)
		{
			var playerId = Systems.Get<AccountSystem>().PlayerId;

			// Each call resets the counter from the list that remains, so after the last call it
			// reflects every removal.
			for (var i = eventData.KickedMembers.Count - 1; i >= 0; i--)
			{
				RemoveAllianceHelpsOfPlayerId(eventData.KickedMembers[i].Id, playerId);
			}

			//If there are no more helps left (apart from own) disable the floating help button to open the alliance help panel
			UpdateFloatingActionButton(_allianceHelpCounter > 0);

			EventsManager.SendEvent<AllianceHelpUpdatedEvent>(null);
		}

		/// <summary>
		/// Removes every help of the given member and, in the same pass, counts the helps that
		/// belong to neither that member nor the own player. Walking backwards keeps the indices
		/// valid for RemoveAt. Example: helps from A, B, own and A, with A removed, leave a count
		/// of 1.
		/// </summary>
		private void RemoveAllianceHelpsOfPlayerId(long playerId, long ownPlayerId)
		{
			int otherPlayers = 0;

			for (var i = _allianceHelps.Count - 1; i >= 0; i--)
			{
				var id = _allianceHelps[i].AllianceMemberId;
				if (id != ownPlayerId && id != playerId)
				{
					otherPlayers++;
				}

				if (id == playerId)
				{
					_allianceHelps.RemoveAt(i);
				}
			}

			_allianceHelpCounter = otherPlayers;
		}

		/// <summary>
		/// Returns the internal list, which is cleared and refilled on every call, so a caller that
		/// keeps the reference will see it change.
		/// </summary>
		public List<AllianceHelp> GetOwnPlayerHelpRequests()
		{
			var ownPlayerId = Systems.Get<AccountSystem>().PlayerId;
			_ownAllianceHelpRequests.Clear();
			for (int index = 0; index < _allianceHelps.Count; index++)
			{
				if (_allianceHelps[index].AllianceMemberId == ownPlayerId)
				{
					_ownAllianceHelpRequests.Add(_allianceHelps[index]);
				}
			}

			return _ownAllianceHelpRequests;
		}

		public List<AllianceHelp> GetOtherPlayerHelpRequests()
		{
			var ownPlayerId = Systems.Get<AccountSystem>().PlayerId;
			_otherAllianceHelpRequests.Clear();
			for (int index = 0; index < _allianceHelps.Count; index++)
			{
				if (_allianceHelps[index].AllianceMemberId != ownPlayerId)
				{
					_otherAllianceHelpRequests.Add(_allianceHelps[index]);
				}
			}

			return _otherAllianceHelpRequests;
		}

		private void OpenAllianceHelpScreen()
		{
			var categoryName = AllianceSystem.AllianceHelper.GetAllianceScreenCategoryNameByType(AllianceScreenCategoryType.AllianceHelp);
			if (!string.IsNullOrEmpty(categoryName))
				EventsManager.SendEvent(new OpenScreen().Set(categoryName));
		}

		public int GetOtherAllianceHelpCount()
		{
			return _otherAllianceHelpRequests.Count;
		}

		/// <summary>
		/// A counter of 0 forces the button to hide. The default of -1 leaves the decision to
		/// _allianceHelpCounter alone.
		/// </summary>
		public void UpdateFloatingHelpButton(int counter = -1)
		{
			UpdateFloatingActionButton(counter != 0 && _allianceHelpCounter > 0);
		}

		/// <summary>
		/// Sort alliance helps by task id
		/// </summary>
		/// <returns>List of alliance helps</returns>
		public List<AllianceHelp> GetSortedAllianceHelps()
		{
			// Sorts the stored list in place and returns that same list. Each help's key is the id
			// of its building task, else its research task, else its hospital task. Null entries
			// are logged and treated as equal.
			AllianceHelps.Sort((a, b) =>
			{
				if (a == null || b == null)
				{
					UnityEngine.Debug.LogError("GetSortedAllianceHelps task is null");
					return 0;
				}
				
				var aTaskId = a.BuildingTask != null ? a.BuildingTask.Id :
					a.ResearchTask != null ? a.ResearchTask.Id : a.HospitalsTask.Id;
				var bTaskId = b.BuildingTask != null ? b.BuildingTask.Id :
					b.ResearchTask != null ? b.ResearchTask.Id : b.HospitalsTask.Id;
				return (int)(aTaskId - bTaskId);
			});

			return AllianceHelps;
		}

		/// <summary>
		/// Returns the Reward for a given miningRigLevel
		/// </summary>
		public void GetRewardForAllianceHelp(int miningRigLevelAtReward, out int allianceFund, out int loyalty)
		{
			// Both outputs stay 0 when no reward level is found or no threshold matches either
			// stat.
			allianceFund = loyalty = 0;

			DailyAllianceHelpRewardWod allianceHelpReward = GetDailyAllianceHelpRewardLevel(miningRigLevelAtReward);

			if (allianceHelpReward != null)
			{
				for (int index = 0; index < allianceHelpReward.RewardPerThresholds.Count; index++)
				{
					var rewardPerThreshold = allianceHelpReward.RewardPerThresholds[index];
					var stats = Systems.Get<MillenniumStatsSystem>();
					// A threshold adds to the funds total or the loyalty total only when its
					// target id matches that stat, so thresholds for other targets are ignored.
					if (rewardPerThreshold.TargetWodId == stats.AllianceFundsPossessedId.Id)
						allianceFund += rewardPerThreshold.Quantity;
					if (rewardPerThreshold.TargetWodId == stats.LoyaltyPointsPossessedId.Id)
						loyalty += rewardPerThreshold.Quantity;
				}
			}
		}

		/// <summary>
		/// Maps the mining rig level to its building level id and returns the config entry for that
		/// id. When nothing matches, or the id is not positive, the first config entry is used. It
		/// returns null only when the config has no entries.
		/// </summary>
		public DailyAllianceHelpRewardWod GetDailyAllianceHelpRewardLevel(int miningRigLevelAtReward)
		{
			var buildingSystem = Systems.Get<MillenniumBuildingSystem>();
			var miningRigLevelWodId = buildingSystem.Helper.MiningRigCharacteristicId;
			var miningRigWodId = buildingSystem.GetBuildingLevelWodId(miningRigLevelWodId.Id, miningRigLevelAtReward);

			if (miningRigWodId > 0)
			{
				for (int index = 0; index < GameConfig.DailyAllianceHelpRewards.Length; index++)
				{
					DailyAllianceHelpRewardWod daaWod = GameConfig.DailyAllianceHelpRewards[index];
					if (daaWod.TargetBuildingLevelWodId == miningRigWodId)
					{
						return daaWod;
					}
				}
			}

			if (GameConfig.DailyAllianceHelpRewards.Length > 0)
				return GameConfig.DailyAllianceHelpRewards[0];

			return null;
		}
		public int GetTotalDailyAllianceHelpCount(int miningRigLevelAtReward)
		{
			DailyAllianceHelpRewardWod daaWod = GetDailyAllianceHelpRewardLevel(miningRigLevelAtReward);
			// The last threshold's total is taken as the number of helps available per day; 0 is
			// returned when there is no level or no thresholds.
			if (daaWod != null && daaWod.AllianceHelpThresholds.Count > 0)
				return daaWod.AllianceHelpThresholds[daaWod.AllianceHelpThresholds.Count - 1].TotalNumberOfHelpsToGive;
			return 0;
		}

		/// <summary>
		/// Find AllianceHelp with specific task id
		/// </summary>
		/// <returns>AllianceHelp with specific task id</returns>
		private AllianceHelp FindAllianceHelp(long taskId)
		{
			for (int index = 0; index < _allianceHelps.Count; index++)
			{
				var allianceHelp = _allianceHelps[index];
				if (allianceHelp.BuildingTask != null && allianceHelp.BuildingTask.Id == taskId)
				{
					return allianceHelp;
				}

				if (allianceHelp.HospitalsTask != null && allianceHelp.HospitalsTask.Id == taskId)
				{
					return allianceHelp;
				}

				if (allianceHelp.ResearchTask != null && allianceHelp.ResearchTask.Id == taskId)
				{
					return allianceHelp;
				}
			}
			return null;
		}

		/// <summary>
		/// Update/Remove/Add single alliance help
		/// </summary>
		private void UpdateSingleAllianceHelp(AllianceHelp updatedAllianceHelp)
		{
			for (int index = _allianceHelps.Count - 1; index >= 0; index--)
			{
				var allianceHelp = _allianceHelps[index];

				if (allianceHelp.AllianceMemberId == updatedAllianceHelp.AllianceMemberId)
				{
					var hasBuildingTaskType = allianceHelp.BuildingTask != null && updatedAllianceHelp.BuildingTask != null && allianceHelp.BuildingTask.Id == updatedAllianceHelp.BuildingTask.Id;
					var hasResearchTaskType = allianceHelp.ResearchTask != null && updatedAllianceHelp.ResearchTask != null && allianceHelp.ResearchTask.Id == updatedAllianceHelp.ResearchTask.Id;
					var hasHospitalTaskType = allianceHelp.HospitalsTask != null && updatedAllianceHelp.HospitalsTask != null && allianceHelp.HospitalsTask.Id == updatedAllianceHelp.HospitalsTask.Id;
					if (hasBuildingTaskType || hasResearchTaskType || hasHospitalTaskType)
					{
						var timeResidual = hasBuildingTaskType ? updatedAllianceHelp.BuildingTask.TaskDuration.SecondsUntilEnd :
							hasResearchTaskType ? updatedAllianceHelp.ResearchTask.TaskDuration.SecondsUntilEnd : 
							updatedAllianceHelp.HospitalsTask.TaskDuration.SecondsUntilEnd;
						// Example: ReceivedHelp 5 with MaximumNumberOfHelp 5 counts as maxed, so
						// the entry is removed even if time remains.
						bool maximumHelpReceived = updatedAllianceHelp.HelpBar.ReceivedHelp >= updatedAllianceHelp.HelpBar.MaximumNumberOfHelp;
						if (timeResidual > 0 && !maximumHelpReceived)
						{
							_allianceHelps[index] = updatedAllianceHelp;
						}
						else
						{
							_allianceHelps.RemoveAt(index);
						}
						return;
					}
				}
			}
			_allianceHelps.Add(updatedAllianceHelp);
		}

		/// <summary>
		/// Remove alliance help with specific taskId
		/// </summary>
		public void RemoveHelpByTaskId(long taskIdFromHelp)
		{
			var allianceHelp = FindAllianceHelp(taskIdFromHelp);
			if (allianceHelp != null)
				AllianceHelps.Remove(allianceHelp);

			EventsManager.SendEvent<AllianceHelpUpdatedEvent>(null);
		}

		/// <summary>
		/// Update alliance help requests fake times (regular handling in millennium first waits for a package that updates a task after it timed out. This looks bad for the user so we do a fake update.)
		/// </summary>
		private void UpdateAllianceHelpTasks()
		{
			var playerId = Systems.Get<AccountSystem>().PlayerId;

			//Update own tasks
			for (var index = _allianceHelps.Count - 1; index >= 0; index--)
			{
				var allianceHelp = _allianceHelps[index];

				long taskId = allianceHelp.BuildingTask != null ? allianceHelp.BuildingTask.Id : allianceHelp.ResearchTask != null ? allianceHelp.ResearchTask.Id : allianceHelp.HospitalsTask != null ? allianceHelp.HospitalsTask.Id : 0;

				var taskDurationB = allianceHelp.BuildingTask != null ? allianceHelp.BuildingTask.TaskDuration : null;
				var taskDurationR = allianceHelp.ResearchTask != null ? allianceHelp.ResearchTask.TaskDuration : null;
				var taskDurationH = allianceHelp.HospitalsTask != null ? allianceHelp.HospitalsTask.TaskDuration : null;
				var taskDuration = taskDurationB ?? taskDurationR ?? taskDurationH;
				var secondsUntilEnd = taskDuration != null ? taskDuration.SecondsUntilEnd : 0;

				//Calculate current help time previously calculated by millennium server
				int helpTtl = 0;
				DateTime time;
				if (_timeAtLastAllianceHelpUpdate.TryGetValue(taskId, out time))
				{
					// A task without a stamp keeps helpTtl at 0 and is removed only once its
					// remaining seconds are 1 or less.
					helpTtl = (int)(DateTime.Now - time).TotalSeconds;
				}

				//Help has run out - remove from list
				if (helpTtl >= secondsUntilEnd - 1)
				{
					_allianceHelps.Remove(allianceHelp);

					// Only other members' helps affect the counter and button, and the callback
					// unregisters itself once none of them are left.
					if (allianceHelp.AllianceMemberId != playerId)
					{
						_allianceHelpCounter--;

						if (_allianceHelpCounter <= 0)
						{
							 UpdatesManager.RemoveUpdate(UpdateAllianceHelpTasks);
						}

						//If there are no more helps left (apart from own) disable the floating help button to open the alliance help panel
						UpdateFloatingActionButton(_allianceHelpCounter > 0);
					}

					EventsManager.SendEvent<AllianceHelpUpdatedEvent>(null);
				}
			}
		}

		/// <summary>
		/// Pass clearDictionary false when stamping only some tasks, so existing stamps for the
		/// rest are kept. Help entries without a task id are never stamped.
		/// </summary>
		private void UpdateAllAllianceHelpLastTimeUpdated(List<AllianceHelp> allianceHelps, bool clearDictionary = true)
		{
			if (clearDictionary)
				_timeAtLastAllianceHelpUpdate.Clear();

			for (var i = 0; i < allianceHelps.Count; i++)
			{
				var allianceHelp = allianceHelps[i];
				long taskId = allianceHelp.BuildingTask != null ? allianceHelp.BuildingTask.Id : allianceHelp.ResearchTask != null ? allianceHelp.ResearchTask.Id : allianceHelp.HospitalsTask != null ? allianceHelp.HospitalsTask.Id : 0;
				if (taskId > 0)
					_timeAtLastAllianceHelpUpdate[taskId] = DateTime.Now;
			}

			// Removing before adding re-registers the countdown from a clean state, and it stays
			// unregistered while the list is empty.
			UpdatesManager.RemoveUpdate(UpdateAllianceHelpTasks);
			if (_allianceHelps.Count > 0)
				UpdatesManager.AddUpdate(UpdateAllianceHelpTasks, AllianceSystem);
		}

		#endregion
	}
}
#pragma warning restore 693
