/*
 * Keeps the client's unit state on top of the generic combat asset system. Server update events
 * replace the owned units, the training task, the hospitalized units and the hospital task, and
 * each update is sent on as a client event. Hospital state is cleared when the connection is lost.
 * The system also turns raw unit stats into percentages relative to all units and computes revive
 * costs, times and instant-buy prices. It splits current resources greedily among hospitalized
 * units to find how many of each can be revived. Debug cheats hospitalize every owned unit, or
 * research, fund and recruit a chosen unit.
 */
using System;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Empire.Buildings;
using ElroRia.Moonshots.Millenium.Units.Events.Cheats;
using PELSALIA.Millennium;
using ElroRia.Millenium.CostsAndBenefits.UI;
using ElroRia.Millenium.NetworkDataUpdate;
using ElroRia.Millenium.Resources;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium.Units.Data;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.CombatSimulator.Old.Units;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CoreNetwork.Protos;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Millenium.Metadata;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using ElroRia.Moonshots.CombatV2;
using ElroRia.Millenium.Graveyard;
using ElroRia.Moonshots.CombatSimulator.Api;
using ElroRia.Millenium.Tasks;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Researches;
using ElroRia.Moonshots.Millenium.Researches.Data;
using ElroRia.Millenium.Quest.Handlers;
using ElroRia.Millenium.Research;
using ElroRia.Moonshots.Millenium.Items.Artifacts;
using ElroRia.Millenium.Research.Commands;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.Research.Data;
using Mathf = UnityEngine.Mathf;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Millenium.Alliance.Events;
using ElroRia.Moonshots.Millenium.CombatData;
using ElroRia.Millenium.WorldNode;
using ElroRia.Moonshots.CombatSimulator.Api.Simulator;
using ElroRia.Millenium.Alliance.Systems;
using Object = UnityEngine.Object;
using System.Text.RegularExpressions;

namespace ElroRia.Millenium.Units
{
  public sealed class UnitsSystem : CombatAssetSystemGeneric<UnitWod>
  {
    /// <summary>
    /// Maps simplified localized unit names to unit ids, compared case-insensitively; it is static,
    /// null until ScenesLoadedEvent fires, and rebuilt on each such event.
    /// </summary>
    private static Dictionary<string, int> _cheatUnits;
    /// <summary>
    /// Hospitalized units keyed by unit id; the whole map is replaced on each server hospitalized
    /// update and cleared on connection loss.
    /// </summary>
    private Dictionary<int, QuantityItemWod> _hospitalizedUnits = new Dictionary<int, QuantityItemWod>();
    public HospitalTask CurrentHospitalTask { get; private set; }

    protected override void AddListeners()
    {
      base.AddListeners();
      this.Listeners().Add<ServerUnitsUpdatedEvent>(OnServerUnitsUpdatedEvent).Add<ServerHospitalizedUnitsUpdatedEvent>(OnServerHospitalizedUnitsUpdatedEvent);
    }

    /// <summary>
    /// Matches every character that is not an ASCII letter or digit.
    /// </summary>
    private static Regex _alphanumericRegex = new Regex("[^a-zA-Z0-9]");

    /// <summary>
    /// Strips every non-alphanumeric character, so "Heavy Tank-2" becomes "HeavyTank2" and cheat
    /// names match without spaces or punctuation.
    /// </summary>
    private static string GetSimplifiedName(string inputName)
    {
      return _alphanumericRegex.Replace(inputName, String.Empty);
    }

    protected override void AddCheats()
    {
      CommandHandlers.RegisterCommandHandler(CheatHospitalizeUnit, "HospitalizeUnits", "Hospitalizes an assorted amount of units");

      EventsManager.SendEvent(new AddDebugToolsButton("Units/CheatHospitalizeUnit", CheatHospitalizeUnit));

      // AddUnits is registered only after scenes load, when localized names can be read for
      // autocomplete. Each simplified name maps to its unit id, and a later unit with the same
      // simplified name overwrites an earlier one. The default value is the first name, so at
      // least one unit must exist.
      this.Listeners().Add<ScenesLoadedEvent>(_ =>
      {
        LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();

        _cheatUnits = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        List<String> OptionValues = new List<String>();

        List<UnitWod> unitList = GetRawUnitList();
        for (int i = 0; i < unitList.Count; i++)
        {
          string simplifiedName = GetSimplifiedName(localizationSystem.Text(GetName(unitList[i].Id)));
          OptionValues.Add(simplifiedName);
          _cheatUnits[simplifiedName] = unitList[i].Id;
        }

        CommandHandlers.RegisterCommandHandler<int, string[]>(AddUnitsCheat, "AddUnits", "Unlock all requirements and add unit amount",
          new ParamInfo
          {
            Type = typeof(string),
            IsOptional = false,
            Name = "unitName",
            DefaultValue = OptionValues[0],
            AutoCompleteOptions = OptionValues.ToArray()
          });
      });
    }

    /// <summary>
    /// Builds a chain of server commands for count units of the named unit. It first raises each
    /// research requirement to its needed level. It then sets resource stats to current holdings
    /// plus the unit cost, adding the instant cost in hard currency. Last, it recruits in batches
    /// capped by training capacity. The commands run in order, then the profile's state is sent
    /// again as server update events.
    /// </summary>
    private static void AddUnitsCheat(int count, params object[] args)
    {
      string unitName = GetSimplifiedName(args[0].ToString());
      int unitId = 0;
      // An unknown name leaves unitId at 0 from TryGetValue; nothing is sent unless GetUnitWod
      // returns a unit for that id and count is positive.
      _cheatUnits.TryGetValue(unitName, out unitId);
      UnitsSystem unitSystem = Systems.Get<UnitsSystem>();
      UnitWod unitWod = unitSystem.GetUnitWod(unitId);

      if (unitWod != null && count > 0)
      {
        MillenniumStatsSystem statsSystem = Systems.Get<MillenniumStatsSystem>();
        ResearchSystem researchSystem = Systems.Get<ResearchSystem>();

        List<Func<IPromise>> commands = new List<Func<IPromise>>();

        PlayerData playerData = Systems.Get<MillenniumNetworkSystem>().PlayerProfile;
        ISendCommand sendCommand = Systems.Get<ISendCommand>();

        // Fulfill Requirements
        for (int i = 0; unitWod.Requirements != null && i < unitWod.Requirements.Count; i++)
        {
          ActualRequirementWod requirement = unitWod.Requirements[i];

          // Only requirements whose target is a research produce a command; other requirements are
          // skipped.
          ResearchCharacteristicWod researchCharacteristicWod = researchSystem.GetResearchCharacteristics(requirement.TargetId);
          if (researchCharacteristicWod != null)
          {
            // Wrapped in a Func so the command is sent only when Promise.Sequence reaches it;
            // requirement and researchCharacteristicWod are loop-body locals, so each closure
            // keeps its own values.
            commands.Add(() => sendCommand.SendCommand(new ResearchToLevelCheatCommand(researchCharacteristicWod.Id, requirement.Quantity)));
          }
        }

        // Fulfill costs
        Dictionary<long, double> costs = new Dictionary<long, double>();
        for (int i = 0; unitWod.Costs != null && i < unitWod.Costs.Count; i++)
        {
          QuantityItemWod cost = unitWod.Costs[i];
          // Target amount is current holdings plus count times the unit cost; e.g. 1000 held and a
          // cost of 50 for 4 units gives 1200.
          costs[cost.Id] = statsSystem.GetPossesedResourceQuantity(cost.Id) + cost.Quantity * count;
        }

        // Hard currency starts from its current value unless a unit cost already set it; the
        // instant cost for count units is then added on top either way.
        if (!costs.ContainsKey(statsSystem.HardCurrency.PossessedStat.Id))
          costs[statsSystem.HardCurrency.PossessedStat.Id] =
            statsSystem.HardCurrency.PossessedStat.Value;
        costs[statsSystem.HardCurrency.PossessedStat.Id] +=
          unitSystem.GetInstantCosts(unitId, count);

        commands.Add(() => sendCommand.SendCommand(new StatCheatCommand(playerData, costs)));

        // Unit Count is Looped based on Barracks Queue
        IItemWod unitTrainingCapacityWod = statsSystem.GetStatWodById(statsSystem.StatsHelper.UnitTrainingCapacityWodId);
        // Training capacity stat floored to an int; it sets the size of each recruitment batch.
        int recruitCapacity = Mathf.FloorToInt((float)Systems.Get<StatsSystem>().GetStatById(unitTrainingCapacityWod.Id).Value);
        int remainingCount = count;
        // Splits count into batches of at most recruitCapacity: count 25 with capacity 10 queues
        // batches of 10, 10 and 5.
        while (remainingCount > 0)
        {
          // quantity is a loop-body local, so each queued command recruits its own batch.
          QuantityItemWod quantity = new QuantityItemWod(unitId, Math.Min(remainingCount, recruitCapacity));
          commands.Add(() => sendCommand.SendCommand(new UnitsRecruitmentCommand(playerData, quantity, true)));

          remainingCount -= recruitCapacity;
        }

        // After every command has finished, the server events are sent again from the player
        // profile so the handlers below refresh their state; then daily quests are queried.
        Promise.Sequence(commands).Then(() =>
        {
          EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(playerData.Units, playerData.UnitTask));
          EventsManager.SendEvent(new ServerHospitalizedUnitsUpdatedEvent().Set(playerData.HospitalizedUnits, playerData.HospitalTask));

          QuestDailyQuestHandler.SendQueryQuestEvent();
        });
      }
    }

    /// <summary>
    /// Collects each unit with a positive owned count as a Quantity of its id and count, then sends
    /// them all in one cheat event; units with none owned are left out.
    /// </summary>
    private static void CheatHospitalizeUnit()
    {
      List<Quantity> UnitList = new List<Quantity>();
      List<UnitWod> unitList = Systems.Get<UnitsSystem>().GetRawUnitList();
      for (int i = 0; i < unitList.Count; i++)
      {
        long unitCount = Systems.Get<UnitsSystem>().GetOwnedCount(unitList[i].Id);
        if (unitCount > 0)
        {
          UnitList.Add(new Quantity() { WodId = unitList[i].Id, Amount = unitCount });
        }
      }
      EventsManager.SendEvent(new HospitalizeUnitsCheatEvent().Set(UnitList));
    }

    protected override TimeStatModifierType TimeStatModifierType
    {
      get { return TimeStatModifierType.UnitTraining; }
    }

    /// <summary>
    /// Hospital state is dropped after the base class resets, so old hospitalized counts are gone
    /// until the server sends new ones.
    /// </summary>
    protected override void OnConnectionLostEvent(ConnectionLostEvent eventData)
    {
      base.OnConnectionLostEvent(eventData);
      _hospitalizedUnits.Clear();
      CurrentHospitalTask = null;
    }

    /// <summary>
    /// Owned units and training task are updated before UnitsUpdatedEvent is sent, so listeners see
    /// the new state.
    /// </summary>
    private void OnServerUnitsUpdatedEvent(ServerUnitsUpdatedEvent eventData)
    {
      UpdatePlayerOwnedUnitList(eventData.Units);
      UpdateTrainingTask(eventData.UnitTask);

      EventsManager.SendEvent(new UnitsUpdatedEvent().Set(PlayerOwnedUnits.Values.ToList(), CurrentTrainingTask));
    }

    private void OnServerHospitalizedUnitsUpdatedEvent(ServerHospitalizedUnitsUpdatedEvent eventData)
    {
      // Replaces rather than merges: units missing from the event are dropped, and a duplicated id
      // keeps its last entry.
      _hospitalizedUnits.Clear();
      for (int i = 0; i < eventData.Units.Count; i++)
        _hospitalizedUnits[eventData.Units[i].Id] = eventData.Units[i];

      CurrentHospitalTask = eventData.HospitalTask;

      EventsManager.SendEvent(new UnitsHospitalizedUpdatedEvent().Set(_hospitalizedUnits.Values.ToList(), CurrentHospitalTask));
    }

    /// <summary>
    /// The base class stores the config first; units, unit classes and initial unit stats are then
    /// read from it.
    /// </summary>
    protected override void SetGameConfig(GameConfigScriptable config)
    {
      base.SetGameConfig(config);

      SetAssets(GameConfig.Units, GameConfig.UnitClasses, GameConfig.UnitStatsInit);
    }

    /// <summary>
    /// Works in two passes. The first pass feeds each unit's six stat values to range helpers. The
    /// second pass stores each value as the helper's relative percentage. So every unit must be
    /// compared before any percentage is stored. Power is stored as the raw quantity of the ability
    /// whose id equals the player power stat id.
    /// </summary>
    public void SetUnitStats()
    {
      StatisticRangeHelper attackRangeHelper = new StatisticRangeHelper();
      StatisticRangeHelper defenseRangeHelper = new StatisticRangeHelper();
      StatisticRangeHelper speedRangeHelper = new StatisticRangeHelper();
      StatisticRangeHelper mineRangeHelper = new StatisticRangeHelper();
      StatisticRangeHelper loadCapacityRangeHelper = new StatisticRangeHelper();
      StatisticRangeHelper hpRangeHelper = new StatisticRangeHelper();

      foreach (UnitWod unitWod in CombatAssets.Values)
      {
        attackRangeHelper.Compare(GetUnitStatValueById(unitWod.AttackDamageWodId));
        defenseRangeHelper.Compare(GetUnitStatValueById(unitWod.DefenseDamageWodId));
        speedRangeHelper.Compare(GetUnitStatValueById(unitWod.MarchTilesPerHourWodId));
        mineRangeHelper.Compare(GetUnitStatValueById(unitWod.UbExtractionRateWodId));
        loadCapacityRangeHelper.Compare(GetUnitStatValueById(unitWod.LoadCapacityWodId));
        hpRangeHelper.Compare(GetUnitStatValueById(unitWod.HitPointsWodId));
      }

      StatsSystemHelper statsHelper = Systems.Get<MillenniumStatsSystem>().StatsHelper;

      foreach (UnitWod unitWod in CombatAssets.Values)
      {
        unitWod.StatisticData = new CombatAssetStatistic();
        unitWod.StatisticData.AddStat(CombatAssetStatisticStatType.Attack, attackRangeHelper.GetRelativePercentage(GetUnitStatValueById(unitWod.AttackDamageWodId)));
        unitWod.StatisticData.AddStat(CombatAssetStatisticStatType.Defense, defenseRangeHelper.GetRelativePercentage(GetUnitStatValueById(unitWod.DefenseDamageWodId)));
        unitWod.StatisticData.AddStat(CombatAssetStatisticStatType.Speed, speedRangeHelper.GetRelativePercentage(GetUnitStatValueById(unitWod.MarchTilesPerHourWodId)));
        unitWod.StatisticData.AddStat(CombatAssetStatisticStatType.MiningSpeed, mineRangeHelper.GetRelativePercentage(GetUnitStatValueById(unitWod.UbExtractionRateWodId)));
        unitWod.StatisticData.AddStat(CombatAssetStatisticStatType.LoadCapacity, loadCapacityRangeHelper.GetRelativePercentage(GetUnitStatValueById(unitWod.LoadCapacityWodId)));
        unitWod.StatisticData.AddStat(CombatAssetStatisticStatType.Health, hpRangeHelper.GetRelativePercentage(GetUnitStatValueById(unitWod.HitPointsWodId)));

        // A unit without a power ability has a power of 0.
        QuantityItemWod powerAbility = unitWod.Abilities.Find(ability => (int)ability.Id == statsHelper.PlayerPowerWodId);
        unitWod.StatisticData.AddStat(CombatAssetStatisticStatType.Power, powerAbility != null ? powerAbility.Quantity : 0);
      }
    }

    /// <summary>
    /// Looks up the unit's healing time stat in the initial stats table by indexer, with no check
    /// for a missing id, and truncates it to int.
    /// </summary>
    public int GetReviveTime(int unitId)
    {
      return (int)CombatAssetStatsInit[CombatAssets[unitId].HealingTimeWodId].Value;
    }

    /// <summary>
    /// Ids of the units currently hospitalized, returned as a new list.
    /// </summary>
    public List<int> GetHospitalizedUnits()
    {
      return _hospitalizedUnits.Keys.ToList();
    }

    /// <summary>
    /// Hospitalized quantity truncated to long, or 0 when the unit is not hospitalized.
    /// </summary>
    public long GetHospitalizedCount(int unitId)
    {
      QuantityItemWod unit;
      return _hospitalizedUnits.TryGetValue(unitId, out unit) ? (long)unit.Quantity : 0;
    }

    /// <summary>
    /// Sums all hospitalized quantities as a double; the sum is truncated by an int cast before
    /// being returned as long.
    /// </summary>
    public long GetHospitalizedTotalCount()
    {
      double count = 0;
      foreach (var unit in _hospitalizedUnits.Values)
        count += unit.Quantity;

      return (int)count;
    }

    /// <summary>
    /// Totals revive costs per resource over several units: each unit's healing costs are
    /// multiplied by its revive count and summed by resource id. Example: unit A costs 10 food and
    /// is revived 3 times, and unit B costs 5 food and is revived 2 times, which gives 40 food.
    /// </summary>
    public Dictionary<int, long> GetReviveCosts(Dictionary<int, long> unitFlagToReviveCounts)
    {
      Dictionary<int, long> reviveCosts = new Dictionary<int, long>();
      foreach (var unitFlagAndReviveCount in unitFlagToReviveCounts)
      {
        int unitFlag = unitFlagAndReviveCount.Key;
        long amountToRevive = unitFlagAndReviveCount.Value;

        List<QuantityItemWod> reviveCost = CombatAssets[unitFlag].HealingCosts;
        for (int i = 0; i < reviveCost.Count; ++i)
        {
          QuantityItemWod resource = reviveCost[i];
          long resourceRevivalCost = resource.IntegerQuantity * amountToRevive;
          if (reviveCosts.ContainsKey(resource.Id))
            reviveCosts[resource.Id] += resourceRevivalCost;
          else
            reviveCosts.Add(resource.Id, resourceRevivalCost);
        }
      }

      return reviveCosts;
    }

    /// <summary>
    /// Healing costs of one unit per resource, with Quantity truncated to long; a resource listed
    /// twice keeps its last entry.
    /// </summary>
    public Dictionary<int, long> GetReviveCosts(int unitWodId)
    {
      Dictionary<int, long> reviveCosts = new Dictionary<int, long>();

      for (int i = 0; i < CombatAssets[unitWodId].HealingCosts.Count; ++i)
      {
        QuantityItemWod resource = CombatAssets[unitWodId].HealingCosts[i];
        reviveCosts[resource.Id] = (long)resource.Quantity;
      }

      return reviveCosts;
    }

    /// <summary>
    /// Sums revive time times count per unit; revive times 30 and 60 with counts 2 and 1 give 120.
    /// </summary>
    public long GetUnitsReviveTime(Dictionary<int, long> unitIdToQuantity)
    {
      long currentTrainingTime = 0;
      foreach (int unitId in unitIdToQuantity.Keys)
        currentTrainingTime += GetReviveTime(unitId) * unitIdToQuantity[unitId];

      return currentTrainingTime;
    }

    /// <summary>
    /// Prices an instant revive. Each resource total is priced at the best resource pack option for
    /// its full amount. If the total revive time is positive, the best time skip option for that
    /// time is added, taken from the first time skip mapping.
    /// </summary>
    public double GetInstantUnitsReviveCost(Dictionary<int, long> unitIdToQuantity)
    {
      double resourceCosts = 0;
      Dictionary<int, long> reviveCosts = GetReviveCosts(unitIdToQuantity);
      var consumableSuggester = Systems.Get<ConsumablesSystem>().ConsumableSuggester;

      foreach (int resourceId in reviveCosts.Keys)
      {
        QuantityItemWod quantityCost = new QuantityItemWod(resourceId, reviveCosts[resourceId]);
        // A resource total the player already covers adds nothing to the price.
        if (Systems.Get<RequirementsSystem>().GetFulfilled(quantityCost))
          continue;

        var resourcePackOption = consumableSuggester.GetBestResourcePackOption(resourceId, reviveCosts[resourceId]);
        resourceCosts += resourcePackOption.TotalCost;
      }

      var timeSkipConfig = Systems.Get<ConsumablesSystem>().GameConfig.TimeSkipInstantBuyMappings;
      long trainingTime = 0;
      foreach (int unitFlag in unitIdToQuantity.Keys)
        trainingTime += GetReviveTime(unitFlag) * unitIdToQuantity[unitFlag];
      if (trainingTime > 0)
        resourceCosts += consumableSuggester.GetBestTimeSkipOption(timeSkipConfig[0].Id, trainingTime).TotalCost;

      return resourceCosts;
    }

    /// <summary>
    /// Greedy split of a copy of current resource values. Each round finds the hospitalized unit
    /// that can afford the most revives, capped by its hospitalized count. It records that amount,
    /// deducts its cost from the copy and drops the unit. Units that afford none are recorded as 0.
    /// Example: 100 gold, A has 5 hospitalized at 10 gold, B has 20 at 4 gold. B affords 20 (25
    /// capped), which leaves 20 gold, and A then affords 2.
    /// </summary>
    public Dictionary<int, long> GetMaxAffordableReviveUnits()
    {
      Dictionary<int, long> output = new Dictionary<int, long>();
      MillenniumStatsSystem statsSystem = Systems.Get<MillenniumStatsSystem>();
      List<QuantityItemWod> unitsWithNotEnoughResources = new List<QuantityItemWod>(_hospitalizedUnits.Values);
      Dictionary<int, double> resources = new Dictionary<int, double>();
      for (int i = 0; i < statsSystem.Resources.Count; i++)
      {
        ResourceModel resourceItem = statsSystem.Resources[i];
        // Keyed by possessed stat id using current values; only this copy is reduced, not the
        // player's stats.
        resources[resourceItem.PossessedStat.Id] = resourceItem.CurrentValue;
      }

      while (unitsWithNotEnoughResources.Count > 0)
      {
        int amountAfforded = 0;
        int bestIndex = -1;
        for (int i = 0; i < unitsWithNotEnoughResources.Count; ++i)
        {
          int amountAffordedNow = GetAmountAfforded((int)unitsWithNotEnoughResources[i].Id, (int)unitsWithNotEnoughResources[i].Quantity, resources);
          // Removing at i and stepping i back keeps the loop from skipping the next unit.
          if (amountAffordedNow == 0)
          {
            output[unitsWithNotEnoughResources[i].Id] = 0;
            unitsWithNotEnoughResources.RemoveAt(i);
            --i;
            continue;
          }

          // Strict greater-than keeps the earliest unit among equal amounts.
          if (amountAffordedNow > amountAfforded)
          {
            amountAfforded = amountAffordedNow;
            bestIndex = i;
          }
        }

        // With no positive amount found, the remaining units are dropped without being recorded
        // and the loop ends.
        if (bestIndex == -1)
          unitsWithNotEnoughResources.Clear();

        if (bestIndex != -1)
        {
          output[unitsWithNotEnoughResources[bestIndex].Id] = amountAfforded;
          SubstractResourceCosts((int)unitsWithNotEnoughResources[bestIndex].Id, amountAfforded, resources);
          unitsWithNotEnoughResources.RemoveAt(bestIndex);
        }
      }
      return output;
    }

    /// <summary>
    /// Returns how many revives of the unit the resources pay for: the minimum of floor(held /
    /// cost) over its cost resources, capped at limit. A cost resource missing from the map gives
    /// 0, and a zero or negative cost counts as limit. A unit with no costs gives 0, since amount
    /// stays 0.
    /// </summary>
    private int GetAmountAfforded(int unitWodId, int limit, Dictionary<int, double> resources)
    {
      int amount = 0;
      bool amountSet = false;
      Dictionary<int, long> costs = GetReviveCosts(unitWodId);
      foreach (int resId in costs.Keys)
      {
        if (!resources.ContainsKey(resId))
          return 0;

        // For example, 95 held at a cost of 10 gives 9.
        int currentAmount = costs[resId] > 0
          ? Mathf.FloorToInt((float)resources[resId]/costs[resId])
          : limit;

        // The first resource sets the amount; later ones can only lower it.
        if (!amountSet || currentAmount < amount)
          amount = currentAmount;
        amountSet = true;
      }

      return amount > limit ? limit : amount;
    }

    /// <summary>
    /// Deducts cost times amount from each resource in the working copy; resources absent from the
    /// map are skipped, and a non-positive amount changes nothing.
    /// </summary>
    private void SubstractResourceCosts(int unitWodId, int amount, Dictionary<int, double> resources)
    {
      if (amount <= 0)
        return;

      Dictionary<int, long> costs = GetReviveCosts(unitWodId);

      foreach (int resId in costs.Keys)
      {
        if (resources.ContainsKey(resId))
          resources[resId] -= costs[resId] * amount;
      }
    }
  }
}
