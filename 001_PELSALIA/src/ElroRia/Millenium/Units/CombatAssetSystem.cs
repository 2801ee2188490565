/*
 * Base Unity component for a system that manages one family of combat assets. It indexes asset
 * definitions, classes and stats by id, tracks how many of each the player owns, and answers cost,
 * training time, lock and display-name queries. Subclasses supply the asset lookup, the task type
 * and the time modifier. They must call SetAssets or SetAssetsClassAndStats before any lookup,
 * since those dictionaries are null until then. AwakeSystem creates the owned-unit map and
 * registers listeners, and GameConfig arrives later, when the balancing config download calls
 * back. The generic subclass stores assets of a concrete type and implements the lookups over that
 * dictionary.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Combat;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Units.Data;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using TaskType = ElroRia.Millenium.Tasks.Data.TaskType;

namespace ElroRia.Millenium.Units
{
    public abstract class CombatAssetSystem : MonoBehaviour, ISystem
    {
        private ITaskTerminationNotificationBuilder _terminationNotificationBuilder;
        private StatsSystem _statsSystem;
        private LocalizationSystem _localizationSystem;

        /// <summary>
        /// Null until the balancing system invokes SetGameConfig after its config download.
        /// </summary>
        protected GameConfig GameConfig { get; private set; }
        
        /// <summary>
        /// Asks the task system for the soonest-expiring task of this system's task type; the as
        /// cast yields null if that task is not a CombatAssetTrainingTask.
        /// </summary>
        public CombatAssetTrainingTask ClosestTrainingTaskToExpire =>
            Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType(TaskType.EnumToStringType(SystemTaskType)) as CombatAssetTrainingTask;

        protected Dictionary<int, ItemWod> CombatAssetClasses { get; private set; }
        protected Dictionary<int, CombatAssetStatWod> CombatAssetStatsInit { get; private set; }
        /// <summary>
        /// Keyed by WodId; cleared on connection loss, and replaced or merged by
        /// UpdatePlayerOwnedUnitList.
        /// </summary>
        protected Dictionary<int, Quantity> PlayerOwnedUnits { get; private set; }

        protected abstract TaskTypeEnum SystemTaskType { get; }

        public abstract WodIdAsset CombatAssetProductionCompleteNotification { get; }
        public abstract WodIdAsset CombatAssetProductionCancelledNotification { get; }
        
        /// <summary>
        /// Built on first read and cached; it is constructed with the localization system and this
        /// system.
        /// </summary>
        protected ITaskTerminationNotificationBuilder TerminationNotificationBuilder
        {
            get
            {
                if (_terminationNotificationBuilder == null)
                {
                    _terminationNotificationBuilder = new CombatAssetTaskTerminationNotificationBuilder(LocalizationSystem, this);
                }

                return _terminationNotificationBuilder;
            }
        }

        /// <summary>
        /// Resolved from Systems on first read and stored in the backing field, so later reads skip
        /// the registry; LocalizationSystem below follows the same pattern.
        /// </summary>
        private StatsSystem StatsSystem
        {
            get
            {
                if (_statsSystem == null)
                {
                    _statsSystem = Systems.Get<StatsSystem>();
                }

                return _statsSystem;
            }
        }

        private LocalizationSystem LocalizationSystem
        {
            get
            {
                if (_localizationSystem == null)
                {
                    _localizationSystem = Systems.Get<LocalizationSystem>();
                }

                return _localizationSystem;
            }
        }

        protected abstract TimeStatModifierType TimeStatModifierType { get; }

        public void AwakeSystem()
        {
            // Created before listeners are added, so OnConnectionLostEvent always has a map to
            // clear.
            PlayerOwnedUnits = new Dictionary<int, Quantity>();

            AddListeners();

            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(SetGameConfig);
        }


        protected virtual void AddListeners()
        {
            this.Listeners().Add<ConnectionLostEvent>(OnConnectionLostEvent);
        }

        /// <summary>
        /// After a disconnect GetOwnedCount returns 0 for every unit until a new list arrives
        /// through UpdatePlayerOwnedUnitList.
        /// </summary>
        protected virtual void OnConnectionLostEvent(ConnectionLostEvent eventData)
        {
            //clear the owned units list here
            PlayerOwnedUnits.Clear();
        }

        public void PostAwakeSystem()
        {

        }

        private void OnDestroy()
        {
            // Removes the listeners registered through this.Listeners(), including any added by
            // AddListeners overrides.
            this.Listeners().RemoveAll();
        }

        protected virtual void SetGameConfig(GameConfigScriptable config)
        {
            GameConfig = config.GameConfig;
        }

        [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), Conditional("DEBUG"), Conditional("FORCE_DEBUG_TOOLS")]
        protected abstract void AddCheats();

        /// <summary>
        /// Each call replaces the previous maps rather than merging into them; Dictionary.Add
        /// throws on a repeated Id, so class ids and stat ids must each be unique.
        /// </summary>
        protected void SetAssetsClassAndStats(ItemWod[] combatAssetClasses, CombatAssetStatWod[] combatAssetStats)
        {
            CombatAssetClasses = new Dictionary<int, ItemWod>();

            for (int i = 0; i < combatAssetClasses.Length; i++)
            {
                CombatAssetClasses.Add(combatAssetClasses[i].Id, combatAssetClasses[i]);
            }

            CombatAssetStatsInit = new Dictionary<int, CombatAssetStatWod>();

            for (int i = 0; i < combatAssetStats.Length; i++)
            {
                CombatAssetStatsInit.Add(combatAssetStats[i].Id, combatAssetStats[i]);
            }
        }

        /// <summary>
        /// Scans the tasks of this system's task type and returns true at the first one whose
        /// WodItemId matches; with no such tasks it returns false.
        /// </summary>
        public bool IsUnitInTraining(int unitId)
        {
            var taskSystem = Systems.Get<ITaskSystem>();
            var tasks = taskSystem.GetTasksForType(TaskType.EnumToStringType(SystemTaskType));

            for (int i = 0; i < tasks.Count; i++)
            {
                var task = tasks[i];
                if (task.WodItemId == unitId)
                {
                    return true;
                }
            }

            return false;
        }

        public abstract bool HasAsset(int itemId);

        /// <summary>
        /// Formats the Name affix template with the asset's wod Name; GeTitle, GetIcon and
        /// GetIconList do the same with their own templates.
        /// </summary>
        public string GetName(int unitId)
        {
            return Systems.Get<IAffixesHolder>().Affixes.Name.Format(GetCombatAssetWod(unitId).Name);
        }

        public string GeTitle(int unitId)
        {
            return Systems.Get<IAffixesHolder>().Affixes.Title.Format(GetCombatAssetWod(unitId).Name);
        }
        public string GetLocalizedName(int unitId)
        {
            return LocalizationSystem.Text(GetName(unitId));
        }

        public string GetIcon(int unitId)
        {
            return Systems.Get<IAffixesHolder>().Affixes.Icon.Format(GetCombatAssetWod(unitId).Name);
        }

        public string GetIconList(int unitId)
        {
            return Systems.Get<IAffixesHolder>().Affixes.IconList.Format(GetCombatAssetWod(unitId).Name);
        }

        /// <summary>
        /// Formats the tier template with the tier index rather than an asset name, then localizes
        /// the result.
        /// </summary>
        public string GetCombatAssetTierLocalizedName(int tierIndex)
        {
            return LocalizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.CombatAssetTierName.Format(tierIndex));
        }

        /// <summary>
        /// Only a count of zero short-circuits. Otherwise the per-unit seconds come from the stat
        /// named by the asset's AssetTrainingTimeWodId and are truncated to int, and the stats
        /// helper applies this system's time modifier for the whole count. Example: a stat value of
        /// 12.7 passes 12 seconds per unit. The stat is read through the indexer, so a missing stat
        /// id throws KeyNotFoundException.
        /// </summary>
        public int GetTrainTime(int unitId, long numUnits = 1)
        {
            if (numUnits == 0) { return 0; }
            float secondsPerUnit = CombatAssetStatsInit[GetCombatAssetWod(unitId).AssetTrainingTimeWodId].Value;
            return Systems.Get<MillenniumStatsSystem>().StatsHelper.GetModifiedTimeInSeconds(TimeStatModifierType, (int) secondsPerUnit, numUnits);
        }

        public abstract CombatAssetWod GetCombatAssetWod(int id);

        public abstract List<int> GetCombatAssetByTier(int tier);

        public abstract int GetAmountOfTiers();
        
        /// <summary>
        /// Global multiplier applied on top of each cost coefficient; it is 1 here, and subclasses
        /// can override it to scale every cost.
        /// </summary>
        public virtual double GetCostModifier()
        {
            return 1f;
        }

        /// <summary>
        /// Total cost per resource id for a batch: quantity times unit count times the asset's cost
        /// coefficient times the cost modifier, truncated to long. Example: quantity 10, 3 units,
        /// coefficient 1.25 and modifier 1 give 37.5, which is stored as 37. A resource id repeated
        /// in Costs makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, long> GetCosts(int wodId, long numberOfUnits)
        {
            var costModifier = GetCostModifier();
            
            var unitWod = GetCombatAssetWod(wodId);
            int count = unitWod.Costs.Count;

            Dictionary<int, long> costs = new Dictionary<int, long>();

            for (int i = 0; i < count; i++)
            {
                var costCoefficient = GetCostCoefficient(wodId);
            
                costs.Add(
                    unitWod.Costs[i].Id,
                    (long) (unitWod.Costs[i].Quantity * numberOfUnits * costCoefficient * costModifier));
            }

            return costs;
        }

        /// <summary>
        /// Per-unit costs, scaled by the same coefficient and modifier as GetCosts but without the
        /// unit count; GetInstantCosts passes this list together with the count to the consumables
        /// system.
        /// </summary>
        public List<QuantityItemWod> GetCostsList(int wodId)
        {
            var costModifier = GetCostModifier();
            var unitWod = GetCombatAssetWod(wodId);
            List<QuantityItemWod> costs = new List<QuantityItemWod>();

            for (int i = 0; i < unitWod.Costs.Count; i++)
            {
                var costCoefficient = GetCostCoefficient(wodId);
                costs.Add(new QuantityItemWod(unitWod.Costs[i].Id, unitWod.Costs[i].Quantity * costCoefficient * costModifier));
            }

            return costs;
        }

        /// <summary>
        /// Reads the stat named by the asset's CostCoefWodId; when the stats system has no such
        /// stat, the coefficient defaults to 1.
        /// </summary>
        public double GetCostCoefficient(int unitWodId)
        {
            var combatAssetWod = GetCombatAssetWod(unitWodId);
            var coefficientStat = StatsSystem.GetStatById(combatAssetWod.CostCoefWodId);
            return coefficientStat?.Value ?? 1f;
        }

        //expects number of units
        public double GetInstantCosts(int wodId, long numberOfUnits)
        {
            if(numberOfUnits <= 0) {return 0;}

            var consumableSystem = Systems.Get<ConsumablesSystem>();
            int time = GetTrainTime(wodId, numberOfUnits);
            
            double costs = consumableSystem.GetInstantBuyResourceCost(GetCostsList(wodId), numberOfUnits);
            double timeskipCost = consumableSystem.GetInstantBuyTimeskipCost(time);
            return costs + timeskipCost;
        }

        /// <summary>
        /// Checks run in this order: a null asset from GetCombatAssetWod locks, an empty
        /// requirement list unlocks, and the method falls through to false only when every
        /// requirement is fulfilled.
        /// </summary>
        public bool IsLocked(int wodId)
        {
            var combatAssetWod = GetCombatAssetWod(wodId);

            if (combatAssetWod == null)
            {
            // Unknown wod id
                return true;
            }

            var requirements = combatAssetWod.Requirements;
            var requirementsSystem = Systems.Get<RequirementsSystem>();

            if (requirements.Count <= 0)
            {
                return false;
            }

            for (int i = 0; i < requirements.Count; i++)
            {
                if (!requirementsSystem.GetFulfilled(requirements[i]))
                {
                    //this requirement is not fulfilled => the unit is considered locked
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// By default nothing is blocked; subclasses can override this.
        /// </summary>
        public virtual bool IsBlocked(int unitId)
        {
            return false;
        }

        /// <summary>
        /// A missing stat id gives 0 instead of throwing, because GetUnitStatInitById returns null
        /// for it.
        /// </summary>
        protected float GetUnitStatValueById(int id)
        {
            var stat = GetUnitStatInitById(id);
            return stat?.Value ?? 0.0f;
        }

        public CombatAssetStatWod GetUnitStatInitById(int id)
        {
            return CombatAssetStatsInit.ContainsKey(id) ? CombatAssetStatsInit[id] : null;
        }

        /// <summary>
        /// An unknown class id yields an empty string instead of throwing.
        /// </summary>
        public string GetClassNameById(int id)
        {
            return CombatAssetClasses.ContainsKey(id)
                ? LocalizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(CombatAssetClasses[id].Name))
                : string.Empty;
        }

        /// <summary>
        /// Looks up the asset's TargetClassWodId through the indexer, so an id absent from
        /// CombatAssetClasses throws KeyNotFoundException; the speciality and weak-against variants
        /// look up the same way and differ only in the affix template.
        /// </summary>
        public string GetCombatAssetStrongVsLocalizedName(CombatAssetWod assetWod)
        {
            var combatAssetClass = CombatAssetClasses[assetWod.TargetClassWodId];
            return LocalizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.CombatAssetStrongAgainstName.Format(combatAssetClass.Name));
        }

        public string GetCombatAssetSpecialityLocalizedName(CombatAssetWod assetWod)
        {
            var combatAssetClass = CombatAssetClasses[assetWod.TargetClassWodId];
            return LocalizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.CombatAssetSpecialityName.Format(combatAssetClass.Name));
        }

        public string GetCombatAssetWeakVsLocalizedName(CombatAssetWod assetWod)
        {
            var combatAssetClass = CombatAssetClasses[assetWod.TargetClassWodId];
            return LocalizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.CombatAssetWeakAgainstName.Format(combatAssetClass.Name));
        }

        /// <summary>
        /// Returns whether the owned counts changed. A full list replaces the map, so units missing
        /// from it are dropped; a partial list writes into the existing map and keeps all other
        /// entries. Changes are judged against the old map, and on a full list a size mismatch
        /// alone counts as a change. Example: with owned {1:5, 2:3}, full [1:5] returns true and
        /// leaves {1:5}, while partial [2:4] returns true and leaves {1:5, 2:4}. Null input returns
        /// false and leaves the map alone.
        /// </summary>
        public bool UpdatePlayerOwnedUnitList(List<Quantity> units, bool isFullList)
        {
            if (units == null)
            {
                return false;
            }
            
            bool listHasChange = isFullList && PlayerOwnedUnits.Count != units.Count;
            var playerOwnedUnits = isFullList ? new Dictionary<int, Quantity>(units.Count) : PlayerOwnedUnits;
            for (int i = 0; i < units.Count; i++)
            {
                Quantity unit = units[i];
                listHasChange |= !PlayerOwnedUnits.ContainsKey(unit.WodId) || PlayerOwnedUnits[unit.WodId].Amount != unit.Amount;
                // Indexer assignment, so a repeated WodId in the input keeps its last entry.
                playerOwnedUnits[unit.WodId] = unit;
            }

            // For a partial list this is the same instance, already updated in place.
            PlayerOwnedUnits = playerOwnedUnits;
            return listHasChange;
        }

        /// <summary>
        /// Units not in the map report 0.
        /// </summary>
        public long GetOwnedCount(int unitId)
        {
            return PlayerOwnedUnits.ContainsKey(unitId) ? PlayerOwnedUnits[unitId].Amount : 0L;
        }

        public long GetTotalOwnedCount()
        {
            long result = 0L;
            foreach (Quantity quantity in PlayerOwnedUnits.Values)
            {
                result += quantity.Amount;
            }

            return result;
        }
    }

    public abstract class CombatAssetSystemGeneric<T> : CombatAssetSystem where T : CombatAssetWod
    {
        /// <summary>
        /// -1 marks the value as not yet computed; GetAmountOfTiers fills it on its first call and
        /// keeps it from then on, including after a later SetAssets.
        /// </summary>
        private int _amountOfTiers = -1;
        protected Dictionary<int, T> CombatAssets { get; private set; }

        /// <summary>
        /// Builds CombatAssets first, then the class and stat maps; a repeated asset id makes
        /// Dictionary.Add throw.
        /// </summary>
        protected void SetAssets(T[] combatAssets, ItemWod[] combatAssetClasses, CombatAssetStatWod[] combatAssetStats)
        {
            CombatAssets = new Dictionary<int, T>();

            for (int i = 0; i < combatAssets.Length; i++)
            {
                CombatAssets.Add(combatAssets[i].Id, combatAssets[i]);
            }
            
            SetAssetsClassAndStats(combatAssetClasses, combatAssetStats);
        }

        public List<T> GetRawUnitList()
        {
            return CombatAssets.Values.ToList();
        }

        /// <summary>
        /// Returns null for an unknown id; GetCombatAssetWod passes that null on, which is what
        /// lets IsLocked treat unknown ids as locked.
        /// </summary>
        public T GetUnitWod(int wodId)
        {
            return CombatAssets.TryGetValue(wodId, out var trap) ? trap : null;
        }

        /// <summary>
        /// Counts distinct Tier values, not the highest tier. Example: tiers 1, 1, 2 and 5 give 3.
        /// </summary>
        public override int GetAmountOfTiers()
        {
            if (_amountOfTiers < 0)
            {
                HashSet<int> tierList = new HashSet<int>();

                foreach (var asset in CombatAssets.Values)
                {
                    tierList.Add(asset.Tier);
                }
                _amountOfTiers = tierList.Count;
            }

            return _amountOfTiers;
        }

        public override bool HasAsset(int itemId)
        {
            return CombatAssets.ContainsKey(itemId);
        }

        public override CombatAssetWod GetCombatAssetWod(int id)
        {
            return GetUnitWod(id);
        }

        /// <summary>
        /// Returns the ids of the assets in the given tier, in dictionary enumeration order; an
        /// unknown tier gives an empty list.
        /// </summary>
        public override List<int> GetCombatAssetByTier(int tier)
        {
            List<int> combatAssetList = new List<int>();
            foreach (var asset in CombatAssets.Values)
            {
                if (asset.Tier == tier)
                {
                    combatAssetList.Add(asset.Id);
                }
            }

            return combatAssetList;
        }
    }
}
