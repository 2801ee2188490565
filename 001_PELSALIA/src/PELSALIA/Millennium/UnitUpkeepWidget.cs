/*
 * Shows the player's unit count and a window of upkeep cost tiers for the current army-housing
 * level. The parameters are built from the units system, the balancing config and the building
 * metadata, and are spawned once on setup. After that, they are rebuilt and pushed into the
 * spawned labels and list whenever a unit, hospital or unit-task event arrives. The tiers come
 * from the first scaling rule whose target building level equals the highest level of any building
 * with the first rule's characteristic. In the list, the entry for the tier the unit count falls
 * in is selected.
 */
using PELSALIA.Millennium.UI;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;

using UnityEngine;

namespace PELSALIA.Millennium
{
	public class UnitUpkeepWidget : Widget<UnitUpkeepWidgetParameters>
	{
		[SerializeField] [SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _unitCountTitle;
		[SerializeField] [SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _unitCountText;
		[SerializeField] [SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _infoText;
		[SerializeField] [SlotConstrain(typeof(InformationButton))] private InformationButtonSlotContent _infoButton;
		[SerializeField] [SlotConstrain(typeof(EntryList))] private EntryListSlotContent _upkeepCosts;
		/// <summary>
		/// Caps how many tiers the upkeep list shows at once.
		/// </summary>
		[SerializeField] private int _entryCount = 4;
		[SerializeField] private LocalizationKey _upkeepLevelKey;

		[SerializeField]
		[NotNull]
		protected BuildingsMetadata _buildingsMetadata;

		private UnitsSystem _unitsSystem;
		private GameConfig _config;

		protected override void Awake()
		{
			_unitsSystem = Systems.Get<UnitsSystem>();
			_config = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig;
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			UpdateComponentsParameters();

			return Promise.All(
				SpawnContentInLayout(_unitCountTitle, _unitCountTitle.Parameters),
				SpawnContentInLayout(_unitCountText, _unitCountText.Parameters),
				SpawnContentInLayout(_infoText, _infoText.Parameters),
				SpawnContentInLayout(_infoButton, _infoButton.Parameters),
				SpawnContentInLayout(_upkeepCosts, _upkeepCosts.Parameters));
		}

		protected override void AddListeners()
		{
			this.Listeners().Add<UnitsUpdatedEvent>(OnUpdateEvent)
					   .Add<UnitsHospitalizedUpdatedEvent>(OnUpdateEvent)
					   .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		/// <summary>
		/// Both unit update events share this handler; it never reads the event data.
		/// </summary>
		private void OnUpdateEvent<T>(T eventData) where T : GameEvent
		{
			OnDataChanged();
		}

		private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
		{
			// Only task updates of type "UNIT" refresh the widget; all others are ignored.
			if (eventData.TaskType == "UNIT")
			{
				OnDataChanged();
			}
		}

		protected override IPromise OnDataChanged()
		{
			UpdateComponentsParameters();
			UpdateComponentsData();

			return base.OnDataChanged();
		}

		private void UpdateComponentsParameters()
		{
			var numberOfUnits = _unitsSystem.GetUnitCountIncludingHospitalAndTasks();
			_unitCountText.Parameters.Text = numberOfUnits.ToQuantityString();
			// The list is reset before it is rebuilt. If no rule matches the housing level, the
			// list stays empty, the selection stays -1 and the info text keeps its last value.
			_upkeepCosts.Parameters.SelectedIndex = -1;
			_upkeepCosts.Parameters.EntriesParameters.Clear();

			// With no rules, the level stays 0 and the loop below does nothing.
			var armyHousingLevel = 0;
			if (_config.UpkeepScalingRules.Length > 0){
				var targetBuildingLevel = GameConfig.GetItem(_buildingsMetadata.BuildingLevels, _config.UpkeepScalingRules[0].TargetBuildingLevelWodId);
				armyHousingLevel = Systems.Get<MillenniumBuildingSystem>().GetHighestLevelOfBuildingWithCharacteristic(targetBuildingLevel.CharacteristicId);
			}
			for (int i=0; i < _config.UpkeepScalingRules.Length; ++i){
				var rule = _config.UpkeepScalingRules[i];
				var targetBuildingWod = GameConfig.GetItem(_buildingsMetadata.BuildingLevels, rule.TargetBuildingLevelWodId);

				if (targetBuildingWod.Level == armyHousingLevel){
					_infoText.Parameters.Text = _upkeepLevelKey.Text(armyHousingLevel);
					for (int j = 0; j < rule.ArmySizeCostModifiers.Count; ++j){
						var threshold = rule.ArmySizeCostModifiers[j];
						// True only at the final tier once the count has reached it, so a count
						// above every threshold still stops at the last tier.
						var lastModifier = j >= (rule.ArmySizeCostModifiers.Count - 1) && numberOfUnits >= threshold.ArmySizeThreshold;

						if (numberOfUnits < threshold.ArmySizeThreshold || lastModifier){
							// Starts two tiers before j, skips negative k, and stops at
							// _entryCount entries or at the end of the tiers, so the window holds
							// the previous tier, the current one and the ones after it.
							for (int k = j-2; _upkeepCosts.Parameters.EntriesParameters.Count < _entryCount && k < rule.ArmySizeCostModifiers.Count; ++k){
								if (k < 0){
									continue;
								}
								var costModifier = rule.ArmySizeCostModifiers[k].UnitCostModifier;
								var cosmodThresholdStart = rule.ArmySizeCostModifiers[k].ArmySizeThreshold;
								// A tier ends one below the next tier's start, so a next start of
								// 20 gives 19. The last tier gets long.MaxValue, which the entry
								// shows as open-ended.
								var costModifierThresholdEnd = (k < (rule.ArmySizeCostModifiers.Count - 1)) ? rule.ArmySizeCostModifiers[k+1].ArmySizeThreshold - 1 : long.MaxValue;
								AddUnitUpkeepCostEntry(ref _upkeepCosts.Parameters.EntriesParameters, cosmodThresholdStart, costModifierThresholdEnd, costModifier);

								if (k == j){
									// Points at the tier the count lies in. With thresholds 0, 10,
									// 20, 30 and 40 and 25 units, j is 3, the entries are tiers 1
									// to 4, and the index is 3-2=1, the tier starting at 20. With
									// 45 units, j=4 is the last tier, the entries are tiers 2 to
									// 4, and the index is 3-1=2. A count below the first threshold
									// clamps the index to 0.
									_upkeepCosts.Parameters.SelectedIndex = Math.Max(_upkeepCosts.Parameters.EntriesParameters.Count - (lastModifier ? 1 : 2), 0);
								}
							} 
							break;
						}
					}
					break;
				}
			}
		}

		private void AddUnitUpkeepCostEntry(ref List<object> parameters, long currentThreshold, long nextThreshold, double costModifier)
		{
			var parameter = new UnitUpkeepCostEntryParameters
			{
				CurrentThreshold = currentThreshold,
				NextThreshold = nextThreshold,
				CostModifier = costModifier
			};
			parameters.Add(parameter);
		}

		private void UpdateComponentsData()
		{
			_unitCountText.As<LabelWidget>().UpdateData(_unitCountText.Parameters);
			_infoText.As<LabelWidget>().UpdateData(_infoText.Parameters);
			_upkeepCosts.As<EntryList>().UpdateData(_upkeepCosts.Parameters);
			// Applies the index computed during the rebuild, which is -1 when no entries were
			// built.
			_upkeepCosts.As<EntryList>().Select(_upkeepCosts.Parameters.SelectedIndex);
		}
	}

	public class UnitUpkeepWidgetParameters : IWidgetModel
	{
	}
}
