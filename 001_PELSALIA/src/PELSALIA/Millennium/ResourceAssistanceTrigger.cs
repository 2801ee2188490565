/*
 * Assistance trigger that opens its container when a stats update finds the player in an allowed
 * game state, at the required mining rig level, and meeting the resource conditions. A counter
 * skips the first stats updates, and login resets it. Checks run in order: game state, then level,
 * then resources. A failed level check under WhenValueBelow closes the trigger as Completed
 * instead of waiting.
 */
using System;
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[RequireComponent(typeof(ElroRia.Moonshots.Shared.EventHandler))]
	public class ResourceAssistanceTrigger : AssistanceTrigger, IValidateAssetCallbackReceiver
	{
		[Header("Resource conditions")]
		[SerializeField]
		private TriggerWhenConditions _triggerWhenConditions = TriggerWhenConditions.WhenAny;
		[SerializeField] [NotNull]
		private StatQuantityCondition[] _resourceConditions;
		
		[Header("Level conditions")]
		[SerializeField]
		private int _expectedPlayerLevel;
		[SerializeField]
		private ComparisonToTrigger _playerLevelComparison;

		[SerializeField]
		private GameStateEnum[] _displayWhileInAnyState;

		[Header("Trigger settings")]
		[SerializeField]
		private bool _shouldAvoidDisplayRightAfterLogin = true;
		/// <summary>
		/// Number of StatsUpdatedEvents ignored after a login; with 2, the first and second updates
		/// are skipped and the third runs the check.
		/// </summary>
		[SerializeField]
		private int _commandsThatUpdateStatsCountAfterLogin = 2;

		private MillenniumStatsSystem _statsSystem;
		private MillenniumBuildingSystem _buildingSystem;
		private IGameStateTrackingSystem _gameStateTracker;

		/// <summary>
		/// Starts at 1, so the first stats update is skipped even when no login event arrives.
		/// </summary>
		private int _blockTriggerCheckCount = 1;

		public enum TriggerWhenConditions
		{
			WhenAny,
			WhenAll
		}
		
		public enum ComparisonToTrigger
		{
			WhenValueBelow,
			WhenValueAbove
		}

		[Serializable]
		public class StatQuantityCondition
		{
			public WodIdAsset StatWodId;
			public ComparisonToTrigger TriggerCondition;
			public double StatAmount;
		}

		protected override void AddListeners()
		{
			_buildingSystem = Systems.Get<MillenniumBuildingSystem>();
			_statsSystem = Systems.Get<MillenniumStatsSystem>();
			_gameStateTracker = Systems.Get<IGameStateTrackingSystem>();
			
			this.Listeners().Add<LoginSuccessEvent>(OnLoginSuccessEvent).Add<StatsUpdatedEvent>(OnStatsUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
		{
			if (_shouldAvoidDisplayRightAfterLogin)
			{
				_blockTriggerCheckCount = _commandsThatUpdateStatsCountAfterLogin;
			}
		}

		/// <summary>
		/// Each event while the counter is positive only decrements it, e.g. 2 to 1 to 0; once it
		/// is at zero or below, every event runs the full check.
		/// </summary>
		private void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
		{
			if (_blockTriggerCheckCount <= 0)
			{
				CheckTriggerRequirements();
			}
			else
			{
				_blockTriggerCheckCount--;
			}
		}

		private void CheckTriggerRequirements()
		{
			if (!IsCurrentGameStateValid())
			{
				return;
			}

			bool isLevelValid = CheckLevelRequirements();
			if (!isLevelValid)
			{
				// Comparisons are strict: with expected level 5 and WhenValueBelow, level 5 fails
				// and the trigger closes here; with WhenValueAbove a failure just waits for the
				// next update.
				if (_playerLevelComparison == ComparisonToTrigger.WhenValueBelow)
				{
					SaveAndDestroy(AssistanceClosedReason.Completed);
				}
				return;
			}
			
			bool areResourcesValid = CheckResourceRequirements();
			if (!areResourcesValid)
			{
				return;
			}
			
			OpenContainerAndWaitForDeath();
		}

		private bool IsCurrentGameStateValid()
		{
			GameStateEnum gameStateEnum = _gameStateTracker.GetCurrentGameState();
			// An empty state list matches nothing, so the trigger would never open; IsAssetValid
			// rejects that case.
			for (int i = 0; i <  _displayWhileInAnyState.Length; i++)
			{
				GameStateEnum gameState = _displayWhileInAnyState[i];
				if (gameState == gameStateEnum)
				{
					return true;
				}
			}

			return false;
		}

		private bool CheckLevelRequirements()
		{
			int playerCurrentLevel = _buildingSystem.GetMiningRigLevel();
			return DoesMatchCondition(playerCurrentLevel, _expectedPlayerLevel, _playerLevelComparison);
		}

		private bool CheckResourceRequirements()
		{
			// Each condition looks up its stat by Id in the resources list, stopping at the first
			// match. Under WhenAny the first satisfied condition returns true. Under WhenAll, a
			// condition whose stat is missing or unsatisfied returns false.
			for (var conditionIndex = 0; conditionIndex < _resourceConditions.Length; conditionIndex++)
			{
				StatQuantityCondition condition = _resourceConditions[conditionIndex];

				bool wasOneResourceFound = false;
				for (int statIndex = 0; statIndex < _statsSystem.Resources.Count; statIndex++)
				{
					ResourceModel resourceModel = _statsSystem.Resources[statIndex];
					IValueStat playerStat = resourceModel.PossessedStat;

					if (playerStat.Id == condition.StatWodId.Id)
					{
						double playerValue = playerStat.Value;
						double expectedValue = condition.StatAmount;
						ComparisonToTrigger triggerCondition = condition.TriggerCondition;
						
						if (DoesMatchCondition(playerValue, expectedValue, triggerCondition))
						{
							if(_triggerWhenConditions == TriggerWhenConditions.WhenAny)
							{
								return true;
							}

							wasOneResourceFound = true;
						}
						
						break;
					}
				}

				if (!wasOneResourceFound && _triggerWhenConditions == TriggerWhenConditions.WhenAll)
				{
					return false;
				}
			}

			// Reached only without an early return. Under WhenAny no condition was satisfied,
			// giving false; under WhenAll every condition passed, giving true. An empty condition
			// list gives false and true respectively.
			return _triggerWhenConditions == TriggerWhenConditions.WhenAll;
		}
		
		private static bool DoesMatchCondition(double currentValue, double expectedValue, ComparisonToTrigger triggerCondition)
		{
			switch (triggerCondition)
			{
				case ComparisonToTrigger.WhenValueBelow:
					return currentValue < expectedValue;

				case ComparisonToTrigger.WhenValueAbove:
					return currentValue > expectedValue;

				default:
					throw new ArgumentOutOfRangeException(nameof(triggerCondition), triggerCondition, null);
			}
		}
		
		private static bool DoesMatchCondition(int currentValue, int expectedValue, ComparisonToTrigger triggerCondition)
		{
			// Widens the int values to double so both overloads share the same strict comparison.
			return DoesMatchCondition(currentValue, (double)expectedValue, triggerCondition);
		}

		public bool IsAssetValid()
		{
			// Requires both arrays to be non-null, non-empty and free of null elements.
			return _resourceConditions != null && _resourceConditions.Length > 0 && !CollectionUtils.HasAnyNullElement(_resourceConditions) && _displayWhileInAnyState != null && _displayWhileInAnyState.Length > 0 && !CollectionUtils.HasAnyNullElement(_displayWhileInAnyState);
		}
	}
}
