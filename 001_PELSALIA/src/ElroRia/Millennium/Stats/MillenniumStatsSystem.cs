/*
 * Keeps the game's stat table in sync with resource and currency models, and offers debug tools
 * that rewrite stats. Startup fills the stats from metadata with a separate copy of their initial
 * values, then builds one ResourceModel for each configured resource, production stat, hard
 * currency, VIP, alliance fund and loyalty points, each wrapping its possessed, production and
 * capacity stats. When stats change, UpdateResources refreshes every model and hands the producing
 * ones to a ResourceProduceHandler. That handler reports produced amounts back, and they are added
 * to the possessed stats up to capacity. Cheats never write stats directly; they send a
 * StatCheatEvent carrying the new absolute values.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using StatWod = ElroRia.Millenium.Balancing.Metadata.StatWod;

namespace ElroRia.Millennium.Stats
{
    public sealed class MillenniumStatsSystem : StatsSystem<GameConfigScriptable>
    {
        private const string UNKNOWN_STAT_NAME = "Unknown";
        private const int CHEAT_RICH_AMOUNT = int.MaxValue;

        /// <summary>
        /// Stat id the loyalty points currency is matched on in InitResources; it must equal some
        /// currency's PossessedPlayerStatId.
        /// </summary>
        [SerializeField] [NotNull] public WodIdAsset LoyaltyPointsPossessedId;
        [SerializeField] [NotNull] public WodIdAsset AllianceFundsPossessedId;
        /// <summary>
        /// Source of the stat definitions, initial values and stat modifiers used throughout.
        /// </summary>
        [SerializeField] [NotNull] private StatsMetadata _statsMetadata;
        /// <summary>
        /// Production stats beyond the configured resources; each gets its own model in
        /// ProductionStats.
        /// </summary>
        [SerializeField] private List<ProductionStat> _productionStats;
        
        public StatFormattingHelper StatFormattingHelper { get; private set; }
        public StatsSystemHelper StatsHelper;

        private ResourceProduceHandler _resourceHandler;

        public ResourceModel HardCurrency { get; private set; }
        public ResourceModel AllianceFund { get; private set; }
        public ResourceModel LoyaltyPoints { get; private set; }
        public ResourceModel Vip { get; private set; }
        
        public StatsMetadata StatsMetadata
        {
            get { return _statsMetadata; }
        }

        /// <summary>
        /// One model per GameConfig resource, kept in config order; GetProductionType and the sort
        /// helpers depend on that order.
        /// </summary>
        public readonly List<ResourceModel> Resources = new List<ResourceModel>();
        /// <summary>
        /// Keyed by each production stat's possessed id, so a later entry with the same id replaces
        /// an earlier one.
        /// </summary>
        public readonly Dictionary<int, ResourceModel> ProductionStats = new Dictionary<int, ResourceModel>();
        /// <summary>
        /// Copies of the metadata start values, kept apart from the live stats so later changes
        /// don't alter them.
        /// </summary>
        private readonly Dictionary<int, IValueStat> _statsInit = new Dictionary<int, IValueStat>();

        /// <summary>
        /// Builds the models once: a non-empty Resources list means they already exist, so a second
        /// call returns at once.
        /// </summary>
        protected override void InitResources()
        {
            if (Resources.Count > 0)
            {
                return;
            }

            for (int i = 0; i < Config.GameConfig.Resources.Length; i++)
            {
                Resources.Add(CreateResourceModel(Config.GameConfig.Resources[i]));
            }

            for (int i = 0; i < _productionStats.Count; i++)
            {
                var productionStat = _productionStats[i];
                ProductionStats[productionStat.PossessedWodId] = CreateResourceModel(productionStat);
            }

            // The hard currency is the first configured currency and VIP is the first unobtainium
            // entry; the other two are found by matching their possessed stat id.
            HardCurrency = CreateResourceModel(Config.GameConfig.Currencies[0]);
            Vip = CreateResourceModel(Config.GameConfig.Unobtainium[0]);
            AllianceFund = CreateResourceModel(Array.Find(Config.GameConfig.Currencies,
                currency => currency.PossessedPlayerStatId == AllianceFundsPossessedId.Id));
            LoyaltyPoints = CreateResourceModel(Array.Find(Config.GameConfig.Currencies,
                currency => currency.PossessedPlayerStatId == LoyaltyPointsPossessedId.Id));
        }
        
        /// <summary>
        /// Returns 0 both for an unknown id and for a resource whose current value is 0.
        /// </summary>
        public override double GetResourceStatValueByWodId(int costWodId)
        {
            var resourceModel = GetResourceModelByStatId(costWodId);
            if(resourceModel != null) return resourceModel.CurrentValue;

            return 0;
        }

        protected override void InitStats()
        {
            // Main base stats are also reachable by name through _statsbyName.
            for (int i = 0; i < _statsMetadata.MainBaseStats.Length; i++)
            {
                StatWod statWod = _statsMetadata.MainBaseStats[i];
                _statsbyName[statWod.Name] = statWod.Id;
            }

            // Lists are read in this order, so when two of them define the same id the later
            // list's value wins in both tables.
            InitStats(_statsMetadata.PlayerStatsInit);
            InitStats(_statsMetadata.HeroStatsInit);
            InitStats(_statsMetadata.MainBaseStatsInit);
            InitStats(_statsMetadata.AllianceStatsInit);
            InitStats(_statsMetadata.GameVariables);
        }

        private void InitStats(IList<ValueStat> initStats)
        {
            for (int i = 0; i < initStats.Count; i++)
            {
                ValueStat stat = initStats[i];
                // Two distinct ValueStat objects are built so that the live stat and its saved
                // start value never share state.
                _stats[stat.Id] = new ValueStat
                {
                    Id = stat.Id,
                    Value = stat.Value
                };
                _statsInit[stat.Id] = new ValueStat
                {
                    Id = stat.Id,
                    Value = stat.Value
                };
            }
        }

        private ResourceModel CreateResourceModel(ProductionStat productionStat)
        {
            return CreateResourceModel(productionStat.PossessedWodId, productionStat.CapacityWodId,
                productionStat.ProductionWodId);
        }

        /// <summary>
        /// Takes the model's name from the possessed stat's definition, or uses "Unknown" when no
        /// definition has that id.
        /// </summary>
        private ResourceModel CreateResourceModel(int possessedWodId, int capacityWodId, int productionWodId)
        {
            var possessedResourceStat = GetStatWodById(possessedWodId);
            return CreateResourceModel(possessedWodId, capacityWodId, productionWodId,
                possessedResourceStat != null ? possessedResourceStat.Name : UNKNOWN_STAT_NAME);
        }

        private ResourceModel CreateResourceModel(int possessedWodId, int capacityWodId, int productionWodId,
            string statName)
        {
            string resourceName = statName;
            // Ids missing from the stat table get a zero-valued placeholder rather than null, so
            // the model always has three stats.
            IValueStat possessedStat = GetOrCreateStatById(possessedWodId);
            IValueStat productionStat = GetOrCreateStatById(productionWodId);
            IValueStat capacityStat = GetOrCreateStatById(capacityWodId);

            return new ResourceModel(resourceName, possessedStat, productionStat, capacityStat,
                    GetStatModifiersRelatedToResource(new List<int>{productionWodId}),
                    GetStatModifiersRelatedToResource(new List<int>{capacityWodId}));
        }

        private ResourceModel CreateResourceModel(CurrencyWod currencyWod)
        {
            return CreateResourceModel(currencyWod.PossessedPlayerStatId, currencyWod.CapacityPlayerStatId, currencyWod.ProductionId,currencyWod.Name);
        }

        private ResourceModel CreateResourceModel(ResourceWod resourceWod)
        {
            return CreateResourceModel(resourceWod.PossessedId, resourceWod.Capacity, resourceWod.Production, resourceWod.Name);
        }

        /// <summary>
        /// The placeholder is only returned to the caller; this method does not add it to the stat
        /// table.
        /// </summary>
        private IValueStat GetOrCreateStatById(int id)
        {
            IValueStat stat = GetStatById(id);

            if (stat == null)
            {
                stat = new ValueStat
                {
                    Id = id,
                    Value = 0
                };
            }

            return stat;
        }

        /// <summary>
        /// Returns the ids of modifiers that target any given stat, in StatModifiers order, each
        /// listed once because of the break below.
        /// </summary>
        private List<int> GetStatModifiersRelatedToResource(List<int> targetedIds)
        {
            var statModifiersIds = new List<int>();

            for (int i = 0; i < _statsMetadata.StatModifiers.Length; i++)
            {
                var statModifiersWod = _statsMetadata.StatModifiers[i];
                // Every target of each modifier is checked, so a modifier is linked to the
                // resource when any of its targets is one of the given stat ids.
                foreach (var target in statModifiersWod.TargetWods)
                {
                    if (targetedIds.Contains(target.TargetWodId))
                    {
                        statModifiersIds.Add(statModifiersWod.Id);
                        break;
                    }
                }
            }

            return statModifiersIds;
        }

        /// <summary>
        /// Sets up _resourceHandler, which UpdateResources uses.
        /// </summary>
        public override void AwakeSystem()
        {
            base.AwakeSystem();
            // The handler is added to this system's own GameObject, and its production reports are
            // routed to ResourceHandlerOnResourcesProduced.
            _resourceHandler = gameObject.AddComponent<ResourceProduceHandler>();
            _resourceHandler.ResourcesProduced += ResourceHandlerOnResourcesProduced;
        }
        
        /// <summary>
        /// Because of these Conditional attributes, calls to this method are removed from builds
        /// where none of the four symbols is defined.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("DEVELOPMENT_BUILD"), System.Diagnostics.Conditional("DEBUG"), System.Diagnostics.Conditional("FORCE_DEBUG_TOOLS")]
        private void AddCheats()
        {
            EventsManager.SendEvent(new AddDebugToolsButton("Currencies/Resources/Clear",
                () => { CheatResources(0f); }));
            EventsManager.SendEvent(new AddDebugToolsButton("Currencies/Resources/X 2",
                () => { CheatResources(2f); }));
            EventsManager.SendEvent(new AddDebugToolsButton("Currencies/Resources/X 0.5",
                () => { CheatResources(.5f); }));


            EventsManager.SendEvent(new AddDebugToolsButton("Currencies/Hard Currency/Clear",
                () => { CheatResource(HardCurrency, 0f); }));
            EventsManager.SendEvent(new AddDebugToolsButton("Currencies/Hard Currency/X 2",
                () => { CheatResource(HardCurrency, 2f); }));


            EventsManager.SendEvent(new AddDebugToolsButton("Currencies/Hard Currency/X 0.5",
                () => { CheatResource(HardCurrency, .5f); }));


            // The first command argument is the quantity; the resource name is passed on in args
            // and mapped to an id by CheatAddResource.
            CommandHandlers.RegisterCommandHandler<int, string[]>(CheatAddResource, "AddResources",
                "Add an especific amount of resources", new ParamInfo[]
                {
                    new ParamInfo()
                    {
                        Type = typeof(string),
                        IsOptional = false,
                        Name = "Resource",
                        DefaultValue = "Metal",
                        AutoCompleteOptions = new[] {"Metal", "Oxygen", "Silicates", "Energy", "Currency", "UB"}
                    },
                });
            CommandHandlers.RegisterCommandHandler<int>(CheatMakeUserRich, "MakeMeRich", "Set all the resources to given amount");
            CommandHandlers.RegisterCommandHandler(ClearAllResources, "ClearAllResources",
                "Set all the resources to 0");
            CommandHandlers.RegisterCommandHandler<int, int>(CheatSetStatValueByInts, "SetStatValue",
                "Sets the given stat to a given value (may break accounts!)");
        }

        /// <summary>
        /// Scales each configured resource by factor, e.g. 150 metal with factor 0.5 becomes 75 and
        /// factor 0 clears it. Dictionary.Add throws if two resources share a possessed stat id.
        /// </summary>
        public void CheatResources(float factor)
        {
            Dictionary<long, double> statsToSet = new Dictionary<long, double>();
            for (int i = 0; i < Resources.Count; i++)
            {
                statsToSet.Add(Resources[i].PossessedStat.Id, Resources[i].CurrentValue * factor);
            }
            EventsManager.SendEvent(new StatCheatEvent().Set(statsToSet));
        }

        /// <summary>
        /// Same scaling as CheatResources, applied to a single model's possessed stat.
        /// </summary>
        private void CheatResource(ResourceModel currency, float factor)
        {
            Dictionary<long, double> statsToSet = new Dictionary<long, double>
            {
                { currency.PossessedStat.Id, currency.CurrentValue * factor }
            };
            EventsManager.SendEvent(new StatCheatEvent().Set(statsToSet));
        }

        /// <summary>
        /// Adds to the live stat value and floors the result at zero: 50 plus -80 gives -30, which
        /// is sent as 0.
        /// </summary>
        public void CheatAddToStat(int statId, double ammountToAdd)
        {
            double currentValue = GetStatById(statId).Value;
            double newValue = currentValue + ammountToAdd;
            newValue = newValue < 0 ? 0 : newValue;

            var statsToSet = new Dictionary<long, double>
            {
                { statId, newValue }
            };
            EventsManager.SendEvent(new StatCheatEvent().Set(statsToSet));
        }

        /// <summary>
        /// Unlike CheatSetStatValue this does not clamp, so negative values are sent as given.
        /// </summary>
        private static void CheatSetStatValueByInts(int statId, int value)
        {
            var statsToSet = new Dictionary<long, double> { [statId] = value };
            EventsManager.SendEvent(new StatCheatEvent().Set(statsToSet));
        }

        public void CheatSetStatValue(int statId, double value)
        {
            // Negative input is raised to 0; larger values pass through unchanged.
            double sanitizedValue = Math.Max(0, value);
            var statsToSet = new Dictionary<long, double> { { statId, sanitizedValue } };
            EventsManager.SendEvent(new StatCheatEvent().Set(statsToSet));
        }

        /// <summary>
        /// Static so it can be registered as a command handler; it reaches the live system through
        /// Systems.Get.
        /// </summary>
        private static void ClearAllResources()
        {
            var stats = Systems.Get<MillenniumStatsSystem>();
            stats.CheatResources(0f);
        }

        /// <summary>
        /// Sets every resource, the four currency models and VIP to the same absolute amount,
        /// int.MaxValue when no amount is given. Indexer writes mean a shared stat id is set once
        /// rather than throwing.
        /// </summary>
        private static void CheatMakeUserRich(int resourceAmount = CHEAT_RICH_AMOUNT)
        {
            Dictionary<long, double> newStats = new Dictionary<long, double>();
            MillenniumStatsSystem millenniumStats = Systems.Get<MillenniumStatsSystem>();
            for (int i = 0; i < millenniumStats.Resources.Count; i++)
            {
                newStats[millenniumStats.Resources[i].PossessedStat.Id] = resourceAmount;
            }

            newStats[millenniumStats.HardCurrency.PossessedStat.Id] = resourceAmount;
            newStats[millenniumStats.Vip.PossessedStat.Id] = resourceAmount;
            newStats[millenniumStats.AllianceFund.PossessedStat.Id] = resourceAmount;
            newStats[millenniumStats.LoyaltyPoints.PossessedStat.Id] = resourceAmount;

            EventsManager.SendEvent(new StatCheatEvent().Set(newStats));
        }

        /// <summary>
        /// Maps a display name to a fixed stat id and adds quantity to its current value, floored
        /// at zero.
        /// </summary>
        private static void CheatAddResource(int quantity, params object[] args)
        {
            int resourceId = 0;
            if (args[0].ToString() == "Metal")
            {
                resourceId = 1011004;
            }
            else if (args[0].ToString() == "Oxygen")
            {
                resourceId = 1011003;
            }
            else if (args[0].ToString() == "Silicates")
            {
                resourceId = 1011005;
            }
            else if (args[0].ToString() == "Energy")
            {
                resourceId = 1011006;
            }
            else if (args[0].ToString() == "Currency")
            {
                resourceId = 100202;
            }
            else if (args[0].ToString() == "UB")
            {
                resourceId = 340031;
            }
            
            // Names not in the list leave the id at 0, and then no event is sent.
            if (resourceId != 0)
            {
                MillenniumStatsSystem millenniumStats = Systems.Get<MillenniumStatsSystem>();
                double currentValue = millenniumStats.GetStatById(resourceId).Value;
                double newValue = currentValue + quantity;
                newValue = newValue < 0 ? 0 : newValue;

                var statsToSet = new Dictionary<long, double>
                {
                    { resourceId, newValue }
                };
            
                EventsManager.SendEvent(new StatCheatEvent().Set(statsToSet));                
            }
            

        }

        /// <summary>
        /// Writes produced amounts straight into the possessed stats, without going through a cheat
        /// event.
        /// </summary>
        private void ResourceHandlerOnResourcesProduced(Dictionary<ResourceModel, double> resources)
        {
            foreach (var resourceModel in resources.Keys)
            {
                var possessedResourceStat = resourceModel.PossessedStat;
                // Capped at capacity: 90 held plus 20 produced with capacity 100 gives 100. A
                // value already above capacity is lowered to capacity.
                var value = Math.Min(possessedResourceStat.Value + resources[resourceModel], resourceModel.Capacity);
                possessedResourceStat.Value = value;
                // Lets the model pick up the new possessed value.
                resourceModel.RefreshPossesed(possessedResourceStat);
            }
        }

        /// <summary>
        /// Searched in order: configured resources, production stats, VIP, then the three
        /// currencies. The first match wins, and null means the id belongs to none of them.
        /// </summary>
        public ResourceModel GetResourceModelByStatId(int statId)
        {
            ResourceModel resourceModel;
            if ((resourceModel = Resources.Find(temp => temp.PossessedStat.Id == statId)) != null) return resourceModel;
            if (ProductionStats.TryGetValue(statId, out resourceModel)) return resourceModel;
            if (Vip.PossessedStat.Id == statId) return Vip;
            if ((resourceModel = GetCurrencyRescourceWod(statId)) != null)
                return resourceModel;

            return null;
        }

        /// <summary>
        /// Only the hard currency, alliance fund and loyalty points are checked here; VIP is
        /// handled by the caller.
        /// </summary>
        private ResourceModel GetCurrencyRescourceWod(long statId)
        {
            if (statId == HardCurrency.PossessedStat.Id) return HardCurrency;
            if (statId == AllianceFund.PossessedStat.Id) return AllianceFund;
            if (statId == LoyaltyPoints.PossessedStat.Id) return LoyaltyPoints;

            return null;
        }

        /// <summary>
        /// Matches on any stat the model refers to, not only the possessed one. Configured
        /// resources are searched before VIP, and the currencies and production stats are not
        /// searched.
        /// </summary>
        public ResourceModel FindResourceModelByAbilityStatId(int statId)
        {
            var resourceModel = Resources.Find(temp => temp.HasReferenceToStat(statId));
            if (resourceModel == null && Vip.HasReferenceToStat(statId))
            {
                resourceModel = Vip;
            }

            return resourceModel;
        }

        /// <summary>
        /// The production type of a resource model: "resource01" to "resource04" for the GameConfig
        /// resources in order, "resource05" for the unobtainium, else "None".
        /// </summary>
        public string GetProductionType(ResourceModel resourceModel)
        {
            // VIP takes the slot after the last resource, so with four resources it gets index 4
            // and "resource05". A model not in Resources gets -1 and the None type.
            int index = resourceModel == Vip ? Resources.Count : Resources.IndexOf(resourceModel);
            return index < 0 ? ElroRia.Moonshots.Millenium.Buildings.Metadata.ProductionType.None : "resource0" + (index + 1);
        }



        /// <summary>
        /// Searches player stats, main base stats, stat modifiers, hero stats, then alliance stats,
        /// and returns the first definition with the id, or null.
        /// </summary>
        public override IItemWod GetStatWodById(int id)
        {
            IItemWod wod = GameConfig.GetItem(_statsMetadata.PlayerStats, id);

            if (wod == null)
            {
                wod = GameConfig.GetItem(_statsMetadata.MainBaseStats, id);
            }

            if (wod == null)
            {
                wod = GameConfig.GetItem(_statsMetadata.StatModifiers, id);
            }

            if (wod == null)
            {
                wod = GameConfig.GetItem(_statsMetadata.HeroStats, id);
            }

            if (wod == null)
            {
                wod = GameConfig.GetItem(_statsMetadata.AllianceStats, id);
            }

            return wod;
        }

        /// <summary>
        /// Every model is refreshed, but only the configured resources and production stats go to
        /// the produce handler, so the currencies and VIP never receive production.
        /// </summary>
        protected override void UpdateResources(Dictionary<int, IValueStat> changedStats)
        {
            var resourcesModels = new List<ResourceModel>();
            for (int i = 0; i < Resources.Count; i++)
            {
                Resources[i].RefreshStats(changedStats);
                resourcesModels.Add(Resources[i]);
            }

            foreach (var productionStat in ProductionStats.Values)
            {
                productionStat.RefreshStats(changedStats);
                resourcesModels.Add(productionStat);
            }

            HardCurrency.RefreshStats(changedStats);
            AllianceFund.RefreshStats(changedStats);
            LoyaltyPoints.RefreshStats(changedStats);
            Vip.RefreshStats(changedStats);

            _resourceHandler.UpdateResources(resourcesModels);
        }

        /// <summary>
        /// Returns null when no modifier has the id.
        /// </summary>
        public StatModifierWod GetStatModifier(int statId)
        {
            return Array.Find(_statsMetadata.StatModifiers, statModifier => statModifier.Id == statId);
        }

        /// <summary>
        /// Reads the saved start value, not the live one; an id with no start value gives 0.
        /// </summary>
        public double GetStatInitValueById(int id)
        {
            _statsInit.TryGetValue(id, out var stat);
            return stat?.Value ?? 0;
        }

        /// <summary>
        /// An empty cost set is affordable. Checking stops at the first cost above the current
        /// amount, e.g. cost 100 against 99.5 held returns false.
        /// </summary>
        public bool CanAffordResourceCosts(Dictionary<int, long> costs)
        {
            foreach (var cost in costs)
            {
                if (cost.Value > GetResourceModelByStatId(cost.Key).CurrentValue)
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Same rule as the dictionary overload, applied to the list in order.
        /// </summary>
        public bool CanAffordResourceCosts(List<IQuantityItemWod> costs)
        {
            for (int i = 0; i < costs.Count; i++)
            {
                var quantityItemWod = costs[i];
                if (quantityItemWod.Quantity > GetResourceModelByStatId(quantityItemWod.Id).CurrentValue) return false;
            }

            return true;
        }

        /// <summary>
        /// Stats that no model owns fall back to the raw stat value. Both paths truncate to long,
        /// so 12.9 gives 12.
        /// </summary>
        public long GetPossesedResourceQuantity(int possessedResourceId)
        {
            var resourceModel = GetResourceModelByStatId(possessedResourceId);
            if (resourceModel != null) return (long)resourceModel.CurrentValue;

            return (long)GetStatValueById(possessedResourceId);
        }

        /// <summary>
        /// Prefers the model's name. Otherwise it formats the stat definition's name through the
        /// affixes holder, and uses "Unknown" when neither exists.
        /// </summary>
        public string GetPossesedResourceName(int possessedResourceId)
        {
            var resourceModel = GetResourceModelByStatId(possessedResourceId);
            if (resourceModel != null) return resourceModel.Name;

            var statWod = GetStatWodById(possessedResourceId);
            if (statWod != null) return Systems.Get<IAffixesHolder>().Affixes.Name.Format(statWod.Name);
            
            return UNKNOWN_STAT_NAME;
        }

        public void SetStatsHelper(StatsSystemHelper statsSystemHelper)
        {
            StatsHelper = statsSystemHelper;
        }
        
        public void SetHelper(StatFormattingHelper helper)
        {
            StatFormattingHelper = helper;
        }
        

        /// <summary>
        /// Pads the list in place so that every configured resource appears, adding missing ones
        /// with value 0, then sorts it by display order.
        /// </summary>
        public void SortStatListByResourceOrder(List<Stat> list)
        {
            for (int i = 0; i < Config.GameConfig.Resources.Length; i++)
            {
                var resourceWodId = Config.GameConfig.Resources[i].PossessedId;
                bool found = false;
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].StatId == resourceWodId)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    list.Add(new Stat
                    {
                        CurrentValue = 0,
                        StatId = resourceWodId
                    });
                }
            }
            
            list.Sort(SortStatByResourceOrder);
            
        }

        /// <summary>
        /// Comparison for List.Sort. Stats that are not configured resources get -1 and so sort
        /// before all resources; List.Sort is unstable, so their order among themselves is not
        /// kept.
        /// </summary>
        private int SortStatByResourceOrder(Stat item1, Stat item2)
        {
            var item1OrderId = -1;
            var item2OrderId = -1;

            for (int i = 0; i < Resources.Count; i++)
            {
                // Stops scanning once both display orders are known.
                if (item1OrderId != -1 && item2OrderId != -1) break;
                var resourceWod = Config.GameConfig.Resources[i];
                if (item1.StatId == resourceWod.PossessedId)
                {
                    item1OrderId = resourceWod.DisplayOrder;
                }

                if (item2.StatId == resourceWod.PossessedId)
                {
                    item2OrderId = resourceWod.DisplayOrder;
                }
            }

            return item1OrderId.CompareTo(item2OrderId);
        }
    }
}
