/*
 * Starts step-by-step quest guidance after a countdown in one configured game state. Events for
 * dialogs, screens, tutorials and guidance set or clear blocking flags. A blocking event stops the
 * periodic update; a clearing event tries to restart the countdown. Scrolling the world refills
 * the countdown, and at zero the first recommended quest is guided. The object destroys itself
 * once the mining rig reaches the configured level.
 */
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[RequireComponent(typeof(EventHandler), typeof(UpdateHandlerFactory))]
	public class AutoGuidanceStarter : MonoBehaviour
	{
		[SerializeField]
		private int _keepActiveWhilePlayerUnderLevel = 6; // Keep the starter active when player is under level x to prevent guidance interruption inside the first camp

		[SerializeField]
		private int _maxSecondsUntilStart = 10;

		/// <summary>
		/// The countdown runs only while the game state equals this value.
		/// </summary>
		[SerializeField]
		private GameStateEnum _activateOnlyWhenInState;

		[SerializeField, ReadOnly]
		private int _secondsUntilStart;

		[SerializeField, ReadOnly]
		// Count as state due the event driven logic
		private bool _isDialogOpen;

		[SerializeField, ReadOnly]
		// Count as state due to the event driven logic
		private bool _isScreenOpen;

		[SerializeField, ReadOnly]
		// Count as state due the event driven logic
		private bool _isRunningGuidance;

		[SerializeField, ReadOnly]
		// Need a State due to the event driven logic
		private bool _isTutorialRunning;

		[SerializeField, ReadOnly]
		// Tracking at least one Start cycle passed to avoid false starts when restarting the app
		private bool _hasStarted;

		private UpdateHandler _updateHandler;
		private IGameStateTrackingSystem _gameStateTrackingSystem;
		private QuestsSystem _questsSystem;
		private MillenniumBuildingSystem _millenniumBuildingSystem;

		private void Awake()
		{
			// UpdateTick is registered with an interval argument of 1.0. The handler only starts
			// when RestartCountdown runs.
			_updateHandler = this.CreateUpdateHandler(UpdateTick, 1.0f);

			this.Listeners()
				.Add<WorldInputScrollUpdatedEvent>(OnWorldInputScrollUpdatedEvent)
				.Add<FirstScreenOpened>(OnFirstScreenOpened)
				.Add<LastScreenClosed>(OnLastScreenClosed)
				.Add<FirstDialogOpened>(OnFirstDialogOpened)
				.Add<LastDialogClosed>(OnLastDialogClosed)
				.Add<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent)
				.Add<GuideQuestEvent>(OnGuideQuestEvent)
				.Add<GuideFinishedEvent>(OnGuideFinishedEvent)
.Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent)
				.Add<StartTutorialEvent>(OnStartTutorialEvent)
				.Add<OnTutorialFadeToBlackEndedEvent>(OnTutorialFadeToBlackEndedEvent);
		}

		/// <summary>
		/// With the default threshold of 6, a mining rig at level 6 or higher stops the countdown,
		/// removes all listeners and destroys this object. Level 5 keeps it.
		/// </summary>
		private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
		{
			if (_millenniumBuildingSystem.GetMiningRigLevel() >= _keepActiveWhilePlayerUnderLevel)
			{
				StopCountdown();
				this.Listeners().RemoveAll();
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Systems are fetched here, and _hasStarted is set only after that. Restarts triggered by
		/// earlier events therefore never reach an unassigned tracking system.
		/// </summary>
		private void Start()
		{
			_millenniumBuildingSystem = Systems.Get<MillenniumBuildingSystem>();
			_questsSystem = Systems.Get<QuestsSystem>();
			_gameStateTrackingSystem = Systems.Get<IGameStateTrackingSystem>();
			_hasStarted = true;
			TryRestartCountdown();
		}

		private void OnDestroy()
		{
			// Clean up all event listeners
			this.Listeners().RemoveAll();
			if (_updateHandler != null)
			{
				_updateHandler.StopUpdate();
				_updateHandler = null;
			}
		}

		private void OnTutorialFadeToBlackEndedEvent(OnTutorialFadeToBlackEndedEvent eventData)
		{
			_isTutorialRunning = false;
			TryRestartCountdown();
		}

		private void OnStartTutorialEvent(StartTutorialEvent eventData)
		{
			_isTutorialRunning = true;
			StopCountdown();
		}

		private void OnGuideFinishedEvent(GuideFinishedEvent eventData)
		{
			_isRunningGuidance = false;
			TryRestartCountdown();
		}

		private void OnGuideQuestEvent(GuideQuestEvent eventData)
		{
			_isRunningGuidance = true;
			StopCountdown();
		}

		/// <summary>
		/// Uses the event's state directly, so the check does not depend on whether
		/// GameStateTrackingSystem has handled the same event yet.
		/// </summary>
		private void OnGameStateActuallyChangedEvent(GameStateActuallyChangedEvent eventData)
		{
			if (eventData.ActiveGameState == _activateOnlyWhenInState)
			{
				TryRestartCountdownFromGameState(eventData.ActiveGameState);
			}
			else
			{
				StopCountdown();
			}
		}

		private void OnLastDialogClosed(LastDialogClosed eventData)
		{
			_isDialogOpen = false;
			TryRestartCountdown();
		}

		private void OnFirstDialogOpened(FirstDialogOpened eventData)
		{
			_isDialogOpen = true;
			StopCountdown();
		}

		private void OnLastScreenClosed(LastScreenClosed eventData)
		{
			_isScreenOpen = false;
			TryRestartCountdown();
		}

		private void OnFirstScreenOpened(FirstScreenOpened eventData)
		{
			_isScreenOpen = true;
			StopCountdown();
		}

		/// <summary>
		/// Scrolling only refills the counter; it does not start a stopped countdown.
		/// </summary>
		private void OnWorldInputScrollUpdatedEvent(WorldInputScrollUpdatedEvent eventData)
		{
			ResetTimer();
		}

		private void TryRestartCountdown()
		{
			if (!_hasStarted)
			{
				return;
			}
			TryRestartCountdownFromGameState(_gameStateTrackingSystem.GetCurrentGameState());
		}

		private void TryRestartCountdownFromGameState(GameStateEnum currentGameState)
		{
			// All four blocking flags must be clear. For example, a screen closing while a dialog
			// is still open leaves the countdown stopped.
			if (!_isDialogOpen && !_isScreenOpen && !_isRunningGuidance && !_isTutorialRunning && _hasStarted && currentGameState == _activateOnlyWhenInState)
			{
				RestartCountdown();
			}
		}

		private void RestartCountdown()
		{
			ResetTimer();
			if (_updateHandler != null)
			{
				_updateHandler.StartUpdate();
			}
		}

		private void ResetTimer()
		{
			_secondsUntilStart = _maxSecondsUntilStart;
		}

		private void UpdateTick()
		{
			// With _maxSecondsUntilStart at 10, the counter drops from 10 to 0 over ten ticks, and
			// the guide event is sent on the tenth tick. The counter then stays at 0, so later
			// ticks do nothing until a reset.
			if (_secondsUntilStart > 0)
			{
				_secondsUntilStart--;

				if (_secondsUntilStart <= 0)
				{
					var wodId = _questsSystem.BaseQuestHandler.GetFirstRecommendedQuestLevelWodId();

					// This component also listens for GuideQuestEvent. When the event it sends
					// arrives, _isRunningGuidance is set and the countdown stops.
					EventsManager.SendEvent(new GuideQuestEvent().Set(wodId, GuideQuestEvent.GuidanceType.StepByStep));
				}
			}
		}

		private void StopCountdown()
		{
			// Stop timer
			if (_updateHandler != null)
			{
				_updateHandler.StopUpdate();
			}
		}
	}
}
