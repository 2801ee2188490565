namespace PELSALIA.Millennium
{
    using System;
    using System.Collections.Generic;
    using PELSALIA.Millennium.Tasks;
    using Opencoding.CommandHandlerSystem;
    using ElroRia.Millenium.Balancing;
    using ElroRia.Millenium.Balancing.Metadata;
    using ElroRia.Millenium.Buildings;
    using ElroRia.Millenium.Research.Commands;
    using ElroRia.Millenium.Research.Metadata;
    using ElroRia.Millennium.Stats;
    using ElroRia.Millennium.Stats.Resources;
    using ElroRia.Millenium.Tasks.Data;
    using ElroRia.Millenium.Units;
    using ElroRia.Millenium.Units.Data;
    using ElroRia.Millenium.Units.Events;
    using ElroRia.Millenium.Units.Metadata;
    using ElroRia.Millenium.Utils;
    using ElroRia.Millenium.Research;
    using ElroRia.Millenium.Quest.Handlers;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Buildings.Metadata;
    using ElroRia.Moonshots.Millenium.Consumables;
    using ElroRia.Moonshots.Millenium.Events;
    using ElroRia.Moonshots.Millenium.Notifications;
    using ElroRia.Moonshots.Shared;
    using Assets.ElroRia.Millenium.Scripts.Network.Events;
    using Com.Elroria.Millennium.Protobuf.Commons;
    using ElroRia.Millenium.Network.Commands;
    using UnityEngine;

    public sealed class UnitsSystem : CombatAssetSystemGeneric<UnitWod> {
        [SerializeField][NotNull] public WodIdAsset NotificationUnitsTrainingComplete;
        [SerializeField][NotNull] public WodIdAsset NotificationUnitsTrainingCancelled;
        [SerializeField][NotNull] public WodIdAsset NotificationUnitsDisbanded;
        [SerializeField][NotNull] private WodIdAsset _healingCostReductionByResearchStatId;
        [SerializeField][NotNull] private WodIdAsset _healingCostReductionByEquipmentStatId;
        [SerializeField][NotNull] private WodIdAsset _healingSpeedReductionStatId;
        [SerializeField][NotNull] private WodIdAsset _numberOfTrainingQueues;
        [SerializeField][NotNull] private StatsMetadata _statsMetadata;
        [SerializeField][NotNull] private BuildingsMetadata _buildingsMetadata;

        private Func<ITask, int> _completedTaskNotificationIdProvider;

        private static Dictionary<string, int> _cheatUnits;

        private Dictionary<int, Quantity> _hospitalizedUnits = new Dictionary<int, Quantity>();

        public int NumberOfTrainingQueueWodId {
            get { return _numberOfTrainingQueues.Id; }
        }

        public HospitalTask CurrentHospitalTask { get; private set; }

        private Func<ITask, int> CompletedTaskNotificationIdProvider {
            get {
                if (_completedTaskNotificationIdProvider == null) {
                    _completedTaskNotificationIdProvider = task => NotificationUnitsTrainingComplete.Id;
                }

                return _completedTaskNotificationIdProvider;
            }
        }

        protected override void AddListeners() {
            base.AddListeners();

            this.Listeners()
                .Add<ServerUnitTasksRemovedEvent>(OnServerUnitTasksRemovedEvent)
                .Add<ServerUnitTasksUpdatedEvent>(OnServerUnitTasksUpdatedEvent)
                .Add<ServerUnitsUpdatedEvent>(OnServerUnitsUpdatedEvent)
                .Add<ServerHospitalizedUnitsUpdatedEvent>(OnServerHospitalizedUnitsUpdatedEvent);
        }

        protected override void AddCheats() {
            #if ENABLE_CHEATS
            CommandHandlers.RegisterCommandHandler(CheatHospitalizeUnit, "HospitalizeUnits", "Hospitalizes an assorted amount of units");
            EventsManager.SendEvent(new AddDebugToolsButton("Units/CheatHospitalizeUnit", CheatHospitalizeUnit));

            this.Listeners()
                .Add<ScenesLoadedEvent>(e => {
                    _cheatUnits = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                    LocalizationSystem loca = Systems.Get<LocalizationSystem>();

                    List<UnitWod> units = GetRawUnitList();
                    for (int index = 0; index < units.Count; index++) {
                        string simplifiedName = CheatsHelper.GetSimplifiedName(loca.Text(GetName(units[index].Id)));
                        _cheatUnits[simplifiedName] = units[index].Id;
                    }

                    CheatsHelper.AddNameListCheat<int>("AddUnits", "Unlock all requirements and add unit amount", CheatAddUnits, _cheatUnits);
                });
            #endif
        }

        #if ENABLE_CHEATS
        private static void CheatAddUnits(int count, params object[] args) {
            int unitId = CheatsHelper.GetId(_cheatUnits, args);
            UnitsSystem unitSystem = Systems.Get<UnitsSystem>();
            var unit = unitSystem.GetUnitWod(unitId);
            if (unit != null && count > 0) {
                ResearchSystem researchSystem = Systems.Get<ResearchSystem>();
                List<Func<IPromise>> functions = new List<Func<IPromise>>();
                // add unit requirement researches
                ISendCommand sendCommand = Systems.Get<ISendCommand>();
                for (int i = 0; unit.Requirements != null && i < unit.Requirements.Count; i++) {
                    ActualRequirementWod requirementWod = unit.Requirements[i];
                    ResearchCharacteristicWod characteristic = researchSystem.GetResearchCharacteristics(requirementWod.TargetId);
                    if (characteristic != null) {
                        functions.Add(() => sendCommand.SendCommand(new ResearchToLevelCheatCommand(characteristic.Id, requirementWod.Quantity)));
                    }
                }

                // add unit function
                functions.Add(() => CheatAddUnits(unitId, count));
                Promise.Sequence(functions).Then(QuestDailyQuestHandler.SendQueryQuestEvent);
            }
        }

        private static IPromise CheatAddUnits(int unitId, int count) {
            MillenniumStatsSystem statSystem = Systems.Get<MillenniumStatsSystem>();

            int countLeft = count;
            IItemWod capacityItem = statSystem.GetStatWodById(statSystem.StatsHelper.UnitTrainingCapacityWodId);
            int availableCapacity = Mathf.FloorToInt((float) Systems.Get<StatsSystem>().GetStatById(capacityItem.Id).Value);
            if (countLeft > 0 && availableCapacity > 0) {
                UnitsSystem unitSystem = Systems.Get<UnitsSystem>();
                ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
                ISendCommand sendCommand = Systems.Get<ISendCommand>();
                List<Func<IPromise>> functions = new List<Func<IPromise>>();

                QuantityItemWod quantity = new QuantityItemWod(unitId, (long) Math.Min(countLeft, availableCapacity));

                Dictionary<long, double> costs = new Dictionary<long, double>();
                List<QuantityItemWod> costsList = unitSystem.GetCostsList(unitId);
                for (int i = 0; i < costsList.Count; i++) {
                    QuantityItemWod cost = costsList[i];
                    costs[cost.Id] = statSystem.GetPossesedResourceQuantity(cost.Id) + cost.RationalQuantity * quantity.IntegerQuantity;
                }
                // Make sure the hard currency entry exists so the instant timeskip cost can be added to it
                if (!costs.ContainsKey(statSystem.HardCurrency.PossessedStat.Id)) {
                    costs[statSystem.HardCurrency.PossessedStat.Id] = statSystem.HardCurrency.PossessedStat.Value;
                }

                int buildTime = unitSystem.GetTrainTime(unitId, quantity.IntegerQuantity);
                double instantBuyCost = consumablesSystem.GetInstantBuyTimeskipCost(buildTime);
                costs[statSystem.HardCurrency.PossessedStat.Id] += instantBuyCost;

                functions.Add(() => sendCommand.SendCommand(new StatCheatCommand(costs)));
                functions.Add(() => sendCommand.SendCommand(new UnitsRecruitmentCommand(quantity, true)));

                countLeft -= availableCapacity;

                functions.Add(() => CheatAddUnits(unitId, countLeft));

                return Promise.Sequence(functions);
            }

            return Promise.Resolved();
        }

        private static void CheatHospitalizeUnit() {
            List<Quantity> toHospitalize = new List<Quantity>();
            List<UnitWod> units = Systems.Get<UnitsSystem>().GetRawUnitList();
            for (int i = 0; i < units.Count; i++) {
                long count = Systems.Get<UnitsSystem>().GetOwnedCount(units[i].Id);
                if (count > 0) {
                    toHospitalize.Add(new Quantity { WodId = units[i].Id, Amount = count });
                }
            }
            EventsManager.SendEvent(new HospitalizeUnitsCheatEvent().Set(toHospitalize));
        }
        #endif

        protected override TaskTypeEnum SystemTaskType {
            get { return TaskTypeEnum.Unit; }
        }

        public override WodIdAsset CombatAssetProductionCompleteNotification {
            get { return NotificationUnitsTrainingComplete; }
        }

        public override WodIdAsset CombatAssetProductionCancelledNotification {
            get { return NotificationUnitsTrainingCancelled; }
        }

        protected override TimeStatModifierType TimeStatModifierType {
            get { return TimeStatModifierType.UnitTraining; }
        }

        protected override void OnConnectionLostEvent(ConnectionLostEvent eventData) {
            base.OnConnectionLostEvent(eventData);
            _hospitalizedUnits.Clear();
            CurrentHospitalTask = null;
        }

        private void OnServerUnitTasksUpdatedEvent(ServerUnitTasksUpdatedEvent eventData) {
            ITaskSystem taskSystem = Systems.Get<ITaskSystem>();
            TaskUtilities.AddOrUpdateTasks<UnitTask>(eventData.UpdatedUnitTasks,
                                           eventData.IsListComplete,
                                           taskSystem,
                                           "UNIT",
                                           LocalNotificationType.UNITS,
                                           TerminationNotificationBuilder,
                                           CompletedTaskNotificationIdProvider);
        }

        private void OnServerUnitTasksRemovedEvent(ServerUnitTasksRemovedEvent eventData) {
            ITaskSystem taskSystem = Systems.Get<ITaskSystem>();
            TaskUtilities.RemoveTasks(eventData.RemovedTaskIds,
                                      eventData.ReasonToRemove,
                                      taskSystem,
                                      "UNIT",
                                      LocalNotificationType.UNITS,
                                      TerminationNotificationBuilder,
                                      CompletedTaskNotificationIdProvider);
        }

        private void OnServerUnitsUpdatedEvent(ServerUnitsUpdatedEvent eventData) {
            if (UpdatePlayerOwnedUnitList(eventData.Units, eventData.IsFullList)) {
                EventsManager.SendEvent(new UnitsUpdatedEvent().Set(PlayerOwnedUnits));
            }
        }

        private void OnServerHospitalizedUnitsUpdatedEvent(ServerHospitalizedUnitsUpdatedEvent eventData) {
            if (eventData.Units != null) {
                _hospitalizedUnits.Clear();
                for (int i = 0; i < eventData.Units.Count; i++) {
                    _hospitalizedUnits[eventData.Units[i].WodId] = eventData.Units[i];
                }
            }

            CurrentHospitalTask = eventData.HospitalTask;
            EventsManager.SendEvent(new UnitsHospitalizedUpdatedEvent().Set(_hospitalizedUnits.Values.ToList(), CurrentHospitalTask));
        }

        protected override void SetGameConfig(GameConfigScriptable config) {
            base.SetGameConfig(config);
            SetAssets(GameConfig.Units, GameConfig.UnitClasses, _statsMetadata.UnitStatsInit);
        }

        public void SetUnitStats() {
            StatisticRangeHelper attackRange = new StatisticRangeHelper();
            StatisticRangeHelper defenseRange = new StatisticRangeHelper();
            StatisticRangeHelper movementRange = new StatisticRangeHelper();
            StatisticRangeHelper carryingCapacityRange = new StatisticRangeHelper();
            StatisticRangeHelper ubCarryingCapacityRange = new StatisticRangeHelper();
            StatisticRangeHelper resourceCarryingCapacityRange = new StatisticRangeHelper();
            StatisticRangeHelper healthRange = new StatisticRangeHelper();

            foreach (UnitWod unit in CombatAssets.Values) {
                attackRange.Compare(GetUnitStatValueById(unit.AttackDamageWodId));
                defenseRange.Compare(GetUnitStatValueById(unit.DefenseDamageWodId));
                movementRange.Compare(GetUnitStatValueById(unit.MarchTilesPerHourWodId));
                carryingCapacityRange.Compare(GetUnitStatValueById(unit.UbExtractionRateWodId));
                ubCarryingCapacityRange.Compare(GetUnitStatValueById(unit.UbLoadCapacityWodId));
                resourceCarryingCapacityRange.Compare(GetUnitStatValueById(unit.ResourceLoadCapacityWodId));
                healthRange.Compare(GetUnitStatValueById(unit.HitPointsWodId));
            }

            StatsSystemHelper statsSystemHelper = Systems.Get<MillenniumStatsSystem>().StatsHelper;

            foreach (UnitWod unit in CombatAssets.Values) {
                unit.StatisticData = new CombatAssetStatistic();
                unit.StatisticData.AddStat(CombatAssetStatisticStatType.Attack, attackRange.GetRelativePercentage(GetUnitStatValueById(unit.AttackDamageWodId)));
                unit.StatisticData.AddStat(CombatAssetStatisticStatType.Defense, defenseRange.GetRelativePercentage(GetUnitStatValueById(unit.DefenseDamageWodId)));
                unit.StatisticData.AddStat(CombatAssetStatisticStatType.Speed, movementRange.GetRelativePercentage(GetUnitStatValueById(unit.MarchTilesPerHourWodId)));
                unit.StatisticData.AddStat(CombatAssetStatisticStatType.MiningSpeed, carryingCapacityRange.GetRelativePercentage(GetUnitStatValueById(unit.UbExtractionRateWodId)));
                unit.StatisticData.AddStat(CombatAssetStatisticStatType.ResourceLoadCapacity, resourceCarryingCapacityRange.GetRelativePercentage(GetUnitStatValueById(unit.ResourceLoadCapacityWodId)));
                unit.StatisticData.AddStat(CombatAssetStatisticStatType.UbLoadCapacity, ubCarryingCapacityRange.GetRelativePercentage(GetUnitStatValueById(unit.UbLoadCapacityWodId)));
                unit.StatisticData.AddStat(CombatAssetStatisticStatType.Health, healthRange.GetRelativePercentage(GetUnitStatValueById(unit.HitPointsWodId)));

                QuantityItemWod powerItem = unit.Abilities.Find(ability => ability.Id == statsSystemHelper.PlayerPowerWodId);
                unit.StatisticData.AddStat(CombatAssetStatisticStatType.Power, powerItem != null ? powerItem.Quantity : 0);
            }
        }

        public long GetReviveTime(int unitId, long amount) {
            UnitWod unitWod = (UnitWod) GetCombatAssetWod(unitId);
            float reviveTimePerUnit = CombatAssetStatsInit[unitWod.HealingTimeWodId].Value;
            double healingTimeReductionPoints = Systems.Get<StatsSystem>().GetStatValueById(_healingSpeedReductionStatId.Id);
            double reviveTime = reviveTimePerUnit * amount / healingTimeReductionPoints;
            return (long) reviveTime;
        }

        public long GetUnitsReviveTime(Dictionary<int, long> unitIdToQuantity) {
            long reviveTime = 0;
            foreach (int id in unitIdToQuantity.Keys) {
                reviveTime += GetReviveTime(id, unitIdToQuantity[id]);
            }

            return reviveTime;
        }

        public List<int> GetHospitalizedUnits() {
            return _hospitalizedUnits.Keys.ToList();
        }

        public long GetHospitalizedCount(int unitId) {
            Quantity quantity;
            return _hospitalizedUnits.TryGetValue(unitId, out quantity) ? quantity.Amount : 0;
        }

        public long GetHospitalizedTotalCount() {
            double total = 0;
            foreach (Quantity quantity in _hospitalizedUnits.Values) {
                total += quantity.Amount;
            }

            return (int) total;
        }

        public long GetAvailableToHospitalizeUnits() {
            long available = GetHospitalizedTotalCount();
            if (CurrentHospitalTask == null) {
                return available;
            }

            available -= CurrentHospitalTask.UnitTotalAmount;
            return available;
        }

        /// <summary>
        /// Returns the count of units that are part of running unit tasks.
        /// </summary>
        public long GetUnitCountInTasks() {
            long result = 0;
            IList<ITask> unitTasks = Systems.Get<ITaskSystem>().GetTasksForType("UNIT");
            for (int i = 0; i < unitTasks.Count; i++) {
                UnitTask unitTask = unitTasks[i] as UnitTask;
                if (unitTask != null) {
                    result += unitTask.ActiveAmount;
                }
            }

            return result;
        }

        public long GetUnitCountIncludingHospitalAndTasks() {
            return GetTotalOwnedCount()
                   + GetHospitalizedTotalCount()
                   + GetUnitCountInTasks()
                   + Systems.Get<MarchSystem>().MarchHelper.GetUnitCountInOwnMarches();
        }

        public override double GetCostModifier() {
            double unitCostModifier = 1;
            long unitCount = GetUnitCountIncludingHospitalAndTasks();
            int barrackLevel = 0;
            
            if (GameConfig.UpkeepScalingRules.Length > 0) {
                BuildingWod barrackWod = GameConfig.GetItem<BuildingWod>(_buildingsMetadata.BuildingLevels, GameConfig.UpkeepScalingRules[0].TargetBuildingLevelWodId);
                barrackLevel = Systems.Get<MillenniumBuildingSystem>().GetHighestLevelOfBuildingWithCharacteristic(barrackWod.CharacteristicId);
            }

            for (int i = 0; i < GameConfig.UpkeepScalingRules.Length; i++) {
                UpkeepScalingRuleWod upkeepScalingRule = GameConfig.UpkeepScalingRules[i];
                BuildingWod buildingWodLevel = GameConfig.GetItem<BuildingWod>(_buildingsMetadata.BuildingLevels, upkeepScalingRule.TargetBuildingLevelWodId);
                if (buildingWodLevel.Level == barrackLevel) {
                    for (int j = 0; j < upkeepScalingRule.ArmySizeCostModifiers.Count; j++) {
                        if (unitCount >= upkeepScalingRule.ArmySizeCostModifiers[j].ArmySizeThreshold) {
                            unitCostModifier = upkeepScalingRule.ArmySizeCostModifiers[j].UnitCostModifier;
                        }
                        else {
                            break;
                        }
                    }
                    break;
                }
            }

            return unitCostModifier;
        }

        public Dictionary<int, long> GetReviveCosts(Dictionary<int, long> unitFlagToReviveCounts) {
            Dictionary<int, long> totalReviveCosts = new Dictionary<int, long>();
            foreach (KeyValuePair<int, long> pair in unitFlagToReviveCounts) {
                Dictionary<int, long> singleReviveCosts = GetReviveCosts(pair.Key, pair.Value);
                foreach (int resourceId in singleReviveCosts.Keys) {
                    if (!totalReviveCosts.ContainsKey(resourceId)) {
                        totalReviveCosts.Add(resourceId, 0);
                    }

                    totalReviveCosts[resourceId] += singleReviveCosts[resourceId];
                }
            }

            return totalReviveCosts;
        }

        public Dictionary<int, long> GetReviveCosts(int unitWodId, long amount = 1) {
            Dictionary<int, long> reviveCost = new Dictionary<int, long>();
            if (amount > 0) {
                double costReductionByEquipmentPoints = Systems.Get<StatsSystem>().GetStatValueById(_healingCostReductionByEquipmentStatId.Id);
                double costReductionByResearchPoints = Systems.Get<StatsSystem>().GetStatValueById(_healingCostReductionByResearchStatId.Id);
                for (int i = 0; i < CombatAssets[unitWodId].HealingCosts.Count; i++) {
                    QuantityItemWod cost = CombatAssets[unitWodId].HealingCosts[i];
                    reviveCost[cost.Id] = (long) Math.Round(cost.Quantity * amount * costReductionByEquipmentPoints * costReductionByResearchPoints, MidpointRounding.ToEven);
                }
            }

            return reviveCost;
        }

        public double GetInstantUnitsReviveCost(Dictionary<int, long> unitIdToQuantity) {
            double instantReviveCost = 0;
            Dictionary<int, long> reviveCosts = GetReviveCosts(unitIdToQuantity);
            ConsumableSuggester consumableSuggester = Systems.Get<ConsumablesSystem>().ConsumableSuggester;
            foreach (int unitId in reviveCosts.Keys) {
                QuantityItemWod quantityItemWod = new QuantityItemWod(unitId, reviveCosts[unitId]);
                if (Systems.Get<RequirementsSystem>().GetFulfilled(quantityItemWod)) {
                    continue;
                }

                ConsumableSuggester.ConsumablePackOption resourcePack = consumableSuggester.GetBestResourcePackOption(unitId, reviveCosts[unitId]);
                if (resourcePack != null) {
                    instantReviveCost += resourcePack.TotalCost;
                }
            }

            TimeSkipInstantBuyMapping[] timeSkipOptions = Systems.Get<ConsumablesSystem>().ConsumablesMetadata.TimeSkipInstantBuyMappings;
            long reviveTime = GetUnitsReviveTime(unitIdToQuantity);
            if (reviveTime > 0) {
                instantReviveCost += consumableSuggester.GetBestTimeSkipOption(timeSkipOptions[0].Id, reviveTime).TotalCost;
            }

            return instantReviveCost;
        }

        public Dictionary<int, long> GetMaxAffordableReviveUnits() {
            Dictionary<int, long> reviveUnits = new Dictionary<int, long>();
            MillenniumStatsSystem statSystem = Systems.Get<MillenniumStatsSystem>();
            List<Quantity> quantityHospitalized = new List<Quantity>(_hospitalizedUnits.Values);
            Dictionary<int, double> availableResources = new Dictionary<int, double>();
            for (int i = 0; i < statSystem.Resources.Count; i++) {
                ResourceModel resourceModel = statSystem.Resources[i];
                availableResources[resourceModel.PossessedStat.Id] = resourceModel.CurrentValue;
            }

            while (quantityHospitalized.Count > 0) {
                int maxAmount = 0;
                int maxUnitIndex = -1;
                for (int i = 0; i < quantityHospitalized.Count; i++) {
                    int actualAmount = GetAmountAfforded(quantityHospitalized[i].WodId, (int) quantityHospitalized[i].Amount, availableResources);
                    if (actualAmount == 0) {
                        reviveUnits[quantityHospitalized[i].WodId] = 0;
                        quantityHospitalized.RemoveAt(i);
                        i--;
                    }
                    else if (actualAmount > maxAmount) {
                        maxAmount = actualAmount;
                        maxUnitIndex = i;
                    }
                }

                if (maxUnitIndex == -1) {
                    quantityHospitalized.Clear();
                }

                if (maxUnitIndex != -1) {
                    reviveUnits[quantityHospitalized[maxUnitIndex].WodId] = maxAmount;
                    if (maxAmount > 0) {
                        Dictionary<int, long> reviveCosts = GetReviveCosts(quantityHospitalized[maxUnitIndex].WodId, 1);
                        foreach (int resourceId in reviveCosts.Keys) {
                            availableResources[resourceId] -= reviveCosts[resourceId] * maxAmount;
                        }

                        quantityHospitalized.RemoveAt(maxUnitIndex);
                    }
                }
            }

            return reviveUnits;
        }

        private int GetAmountAfforded(int unitWodId, int maxUnitAmount, Dictionary<int, double> resources) {
            int maxAffordableAmount = maxUnitAmount;
            Dictionary<int, long> reviveCosts = GetReviveCosts(unitWodId, 1);
            foreach (int resourceId in reviveCosts.Keys) {
                if (!resources.ContainsKey(resourceId)) {
                    return 0;
                }

                int canBuy = reviveCosts[resourceId] > 0 ? Mathf.FloorToInt((float) resources[resourceId] / reviveCosts[resourceId]) : maxUnitAmount;
                maxAffordableAmount = canBuy < maxAffordableAmount ? canBuy : maxAffordableAmount;
            }

            return maxAffordableAmount > maxUnitAmount ? maxUnitAmount : maxAffordableAmount;
        }
    }
}
