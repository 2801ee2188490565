/*
 * Shows the incentivized alliance dialog at most once per component lifetime, and only to an
 * eligible player. Triggers are a long build or research task, a recent matching report mail, or
 * the alliance system's own condition flags. The display gate in ShouldShowIncentivizedScreen also
 * requires the player base state, no open widgets, a base level within range, no alliance and no
 * incoming attack. Once the gate passes, a one-interval handler counts ticks, and opening a
 * widget, changing game state or being attacked resets the count. When the count reaches its
 * target, the dialog is opened and every listener is removed, so nothing can start the countdown
 * again.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Network.Events;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium{
	public class IncentivizedAllianceHelper : MoonshotsMonoBehaviour{
		/// <summary>
		/// Compared with == after incrementing, so it must be at least 1. A value of 0 or less is
		/// never reached.
		/// </summary>
		[SerializeField]int _secondsToWait = 10;
		[SerializeField]WodIdAsset _baseLevelStatWodId;
		/// <summary>
		/// _minBaseLevel and _maxBaseLevel form an inclusive range. With 1 and 5, a base level of 5
		/// qualifies and a level of 6 does not.
		/// </summary>
		[SerializeField]int _maxBaseLevel;
		[SerializeField]int _minBaseLevel;
		/// <summary>
		/// A task qualifies only if it lasts strictly longer than this. With 300, a task of exactly
		/// 300 seconds does not count.
		/// </summary>
		[SerializeField]int _minTaskDuration = 300;
		[SerializeField] List<ReportStatus> _relevantReportStatus = new List<ReportStatus>(3);
		/// <summary>
		/// A mail must be strictly younger than this many seconds, and its status must also be
		/// listed in _relevantReportStatus.
		/// </summary>
		[SerializeField]int _timePassedSinceReport = 5;

		UpdateHandler _updateHandler;
		int _secondsPassed;
		/// <summary>
		/// Starts true so the gate can pass before any widget event has arrived.
		/// </summary>
		bool _allWidgetsClosed = true;
		bool _startedRelevantTask;
		bool _isUpdateRunning;
		bool _receivedRelevantMail;
		bool _isUnderAttack;
		GameStateEnum _currentGameState;

		void Awake(){
			// Creates the handler without starting it. TryStartUpdate starts it later, and
			// WaitForPlayersInput runs on each tick.
			_updateHandler = this.CreateUpdateHandler(WaitForPlayersInput, 1f);
			AddListeners();
		}

		void OnDestroy(){
			RemoveListeners();
		}

		void AddListeners(){
			this.Listeners()
				.Add<AllWidgetsClosedEvent>(OnAllWidgetsClosedEvent)
				.Add<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent)
				.Add<ServerConstructedBuildingEvent>(OnServerConstructedBuildingEvent)
				.Add<ServerResearchStartedEvent>(OnServerResearchStartedEvent)
				.Add<ServerMailReportsUpdatedEvent>(OnServerMailReportsUpdatedEvent)
				.Add<FirstWidgetOpenedEvent>(OnFirstWidgetOpenedEvent)
				.Add<IncomingAttacksChangedEvent>(OnIncomingAttacksChangedEvent)
				;
		}

		void RemoveListeners(){
			this.Listeners().RemoveAll();
		}

		void OnGameStateActuallyChangedEvent(GameStateActuallyChangedEvent eventData){
			AllianceSystem allianceSystem = Systems.Get<AllianceSystem>();
			StopUpdate();
			_currentGameState = eventData.ActiveGameState;
			// && binds tighter than ||, so this evaluates as task || mail || (not yet shown &&
			// conditions met).
			TryStartUpdate(_startedRelevantTask || _receivedRelevantMail || !allianceSystem.ShowedConditionalIncentivizedScreen && allianceSystem.IncentivizedConditionsMet);
		}

		void OnAllWidgetsClosedEvent(AllWidgetsClosedEvent eventData){
			AllianceSystem allianceSystem = Systems.Get<AllianceSystem>();
			_allWidgetsClosed = true;
			TryStartUpdate(_startedRelevantTask || _receivedRelevantMail || !allianceSystem.ShowedConditionalIncentivizedScreen && allianceSystem.IncentivizedConditionsMet);
		}

		void OnFirstWidgetOpenedEvent(FirstWidgetOpenedEvent eventData){
			StopUpdate();
			_allWidgetsClosed = false;
		}

		void OnServerMailReportsUpdatedEvent(ServerMailReportsUpdatedEvent eventData){
			// Overwrites the flag with the result for the latest batch, so a later batch with no
			// matching mail clears it.
			_receivedRelevantMail = IsRelevantMail(eventData.Mails);
			TryStartUpdate(_receivedRelevantMail);
		}

		void OnServerConstructedBuildingEvent(ServerConstructedBuildingEvent eventData){
			// Only the first build task is inspected. An empty or null list counts as not
			// relevant.
			_startedRelevantTask = eventData.BuildTasks != null
			                    && eventData.BuildTasks.Count > 0
			                    && IsRelevantTask(eventData.BuildTasks[0]);
			TryStartUpdate(_startedRelevantTask);
		}

		void OnServerResearchStartedEvent(ServerResearchStartedEvent eventData){
			_startedRelevantTask = eventData.ResearchTask != null && IsRelevantTask(eventData.ResearchTask);
			TryStartUpdate(_startedRelevantTask);
		}

		void OnIncomingAttacksChangedEvent(IncomingAttacksChangedEvent eventData){
			_isUnderAttack = eventData.Marches.Count > 0;
			// Clearing the attack does not restart the countdown by itself. It restarts only when
			// a later widget close or state change passes the gate again.
			if (_isUnderAttack)
				StopUpdate();
		}

		void TryStartUpdate(bool condition){
			if (ShouldShowIncentivizedScreen(condition)){
				EventsManager.SendEvent<MetAllianceIncentivizedConditionEvent>();
				// Dropping the trigger listeners freezes the task and mail flags. The widget,
				// state and attack listeners stay attached so they can still pause and resume the
				// countdown.
				this.Listeners()
				    .Remove<ServerMailReportsUpdatedEvent>(OnServerMailReportsUpdatedEvent)
				    .Remove<ServerConstructedBuildingEvent>(OnServerConstructedBuildingEvent)
				    .Remove<ServerResearchStartedEvent>(OnServerResearchStartedEvent);
				_updateHandler.StartUpdate();
				_isUpdateRunning = true;
			}
		}

		bool ShouldShowIncentivizedScreen(bool condition){
			var allianceSystem = Systems.Get<AllianceSystem>();
			var isPlayerBase = _currentGameState == GameStateEnum.PLAYER_BASE;
			// The passed condition is ORed with IncentivizedConditionsMet. Every other term must
			// hold as well, and !_isUpdateRunning stops a second start.
			return
				(condition || allianceSystem.IncentivizedConditionsMet)
				&& _allWidgetsClosed
				&& isPlayerBase
				&& !_isUpdateRunning
				&& IsNewbieLevel()
				&& !allianceSystem.ShowedConditionalIncentivizedScreen
				&& !allianceSystem.IsPlayerInAlliance()
				&& !_isUnderAttack;
		}

		void StopUpdate(){
			_updateHandler.StopUpdate();
			// Resetting the counter means any restart counts from zero, not from where it paused.
			_secondsPassed = 0;
			_isUpdateRunning = false;
		}

		bool IsRelevantTask(ITask taskType){
			return taskType.SecondsDuration > _minTaskDuration;
		}

		bool IsRelevantMail(List<ReportMail> mails){
			// Returns on the first mail whose status and age both match. An empty list returns
			// false.
			for (int i = 0; i < mails.Count; i++){
				for (int j = 0; j < _relevantReportStatus.Count; j++){
					if (mails[i].Status == _relevantReportStatus[j]
					    && mails[i].SecondsSinceEvent < _timePassedSinceReport)
						return true;
				}
			}
			return false;
		}

		bool IsNewbieLevel(){
			var baseLevelStat = Systems.Get<StatsSystem>().GetStatById(_baseLevelStatWodId.Id);
			// A missing stat makes the player ineligible.
			if (baseLevelStat != null)
				return (baseLevelStat.Value <= _maxBaseLevel && baseLevelStat.Value >= _minBaseLevel);
			return false;
		}

		void WaitForPlayersInput(){
			_secondsPassed++;
			// The dialog is requested first, then the handler stops and every listener is removed,
			// so no later event can start the countdown again.
			if (_secondsPassed == _secondsToWait){
				EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToAllianceIncentivizedDialog));
				_updateHandler.StopUpdate();
				_secondsPassed = 0;
				this.Listeners().RemoveAll();
				EventsManager.SendEvent<ShowedConditionalIncentivizedEvent>();
			}
		}
	}
}
