/*
 * Indexes consumable items and answers queries about them: it builds lookup tables from the
 * consumables metadata, keyed by id, content type, store, category and subcategory, and uses them
 * to report costs, icons, names, buy limits and instant-buy prices. AwakeSystem gives each table a
 * DeferredDictionary with its Setup method and registers every serialized handler under its
 * ConsumableType. When the game config is downloaded, timed buffs get their production types and
 * each handler receives the metadata. Type-specific work, such as descriptions, effect text and
 * buying or using items, goes to the handler for the consumable's type, or to the handler
 * registered for ConsumableType.None when that type has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millenium.GameResources;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Balancing;
using UnityEngine;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;
using UnityEngine.Assertions;

namespace ElroRia.Moonshots.Millenium.Consumables
{
    public sealed partial class ConsumablesSystem : MonoBehaviour, ISystem
    {
        #region Inspector
        /// <summary>
        /// Mapping id that GetInstantTimeSkipCost passes to the suggester.
        /// GetInstantBuyTimeskipCost reads the first mapping from the metadata instead.
        /// </summary>
        [SerializeField]
        private WodIdAsset _timeSkipInstantBuyMapping;
        
        /// <summary>
        /// Store ids that decide which store listings SetupStoreConsumablesByCategoryAndSubCategory
        /// keeps, and which costs and resources GetMaximumBuyableSliderValue uses.
        /// </summary>
        [Header("Stores")]
        [SerializeField] private WodIdAsset _playerStoreWodId;
        [SerializeField] private WodIdAsset _allianceStoreWodId;
        [SerializeField] private WodIdAsset _allianceCatalogWodId;
        
        [Header("Categories")]
        [SerializeField] private WodIdAsset _heroSubCategoryWodId;
        [SerializeField] private WodIdAsset _prospectingSubCategoryWodId;
        [SerializeField] private WodIdAsset _resourcesPacksShopSubCategoryWodId;
        [SerializeField] private WodIdAsset _resourcesCategoryWodId;
        [SerializeField] private WodIdAsset _boostSubCategoryWodId;
        
        /// <summary>
        /// A consumable counts as single use when its content type's UseFlowId matches one of these
        /// flows. Tier colors are looked up by the consumable's Tier value.
        /// </summary>
        [Header("UI")]
        [SerializeField] private List<WodIdAsset> _singleUseFlows;
        [SerializeField] private ConsumableTierColors _consumableTierColors;

        [Header("Notifcations")]
        [SerializeField]
        public WodIdAsset NotificationConsumableItemPurchase;
        [SerializeField]
        public WodIdAsset NotificationConsumableBoostApplied;
        [SerializeField]
        public WodIdAsset NotificationConsumablePackUsed;
        [SerializeField]
        public WodIdAsset NotificationConsumablePlayerChangeName;
        [SerializeField]
        public WodIdAsset NotificationConsumablePeaceShieldActivated;
        [SerializeField]
        public WodIdAsset NotificationConsumablePeaceShieldExpired;

        /// <summary>
        /// AddListeners registers each handler under its Type, so two handlers with the same Type
        /// make Dictionary.Add throw. The handler with ConsumableType.None is the fallback for
        /// types that have no handler of their own.
        /// </summary>
        [Header("Handlers")]
        [SerializeField] private List<ConsumableHandler> _serializedConsumableHandlers;
        
        [Header("Metadata")]
        [SerializeField, NotNull] private ConsumablesMetadata _consumablesMetadata;
        #endregion

        #region Fields
        /// <summary>
        /// Serves as the starting capacity of several lookup tables. GetMaximumBuyableSliderValue
        /// also returns it when a consumable's content type is unknown.
        /// </summary>
        private const int DEFAULT_CONSUMABLE_TYPE_AMOUNT = 50;
        
        /// <summary>
        /// Built in AddListeners from the serialized handler list and read by every handler lookup.
        /// </summary>
        private Dictionary<ConsumableType, IConsumableHandler> _consumableHandlers = null;
        
        /// <summary>
        /// Maps a content type id to its ConsumableType. SetupConsumablesByType and
        /// GetConsumableType depend on this table.
        /// </summary>
        private DeferredDictionary<int, ConsumableType> _consumableTypes = null;
        /// <summary>
        /// Maps a ConsumableType to the consumables of that type, keyed by consumable id. A
        /// consumable whose content type id is not known is filed under ConsumableType.None.
        /// </summary>
        private DeferredDictionary<ConsumableType, Dictionary<int, ConsumableWod>> _consumablesByType = null;
        private DeferredDictionary<int, ConsumableTypeWod> _consumableContentTypes = null;
        private DeferredDictionary<int, ConsumableWod> _consumablesWod = null;
        /// <summary>
        /// Maps a store id to the category groups that have at least one consumable listed in that
        /// store. Each group appears once per store.
        /// </summary>
        private DeferredDictionary<int, List<ItemWod>> _instoreCategories = null;
        /// <summary>
        /// Maps a subcategory id to the category of the first store-listed consumable found with
        /// that subcategory.
        /// </summary>
        private DeferredDictionary<int, int> _subCategoryMappings = null;
        /// <summary>
        /// Maps store id, then category id, then subcategory id, to the consumables shown there.
        /// </summary>
        private DeferredDictionary<int, Dictionary<int, Dictionary<int, List<ConsumableWod>>>> _storeConsumablesByCategoryAndSubCategory = null;

        /// <summary>
        /// Holds consumables with no store listing, keyed by category and then subcategory. These
        /// can only be obtained outside the stores.
        /// </summary>
        private DeferredDictionary<int, Dictionary<int, List<ConsumableWod>>> _nonStoreConsumablesByCategoryAndSubCategory = null;
        #endregion


        #region Properties
        public ConsumablesMetadata ConsumablesMetadata => _consumablesMetadata;
        /// <summary>
        /// Created in AwakeSystem. It prices instant buys by picking resource-pack and time-skip
        /// options.
        /// </summary>
        public ConsumableSuggester ConsumableSuggester { get; private set; }
        public int PlayerStoreId => _playerStoreWodId.Id;
        public int AllianceStoreId => _allianceStoreWodId.Id;
        public int AllianceCatalogId => _allianceCatalogWodId.Id;
        public int ResourcesPacksShopSubCategory => _resourcesPacksShopSubCategoryWodId.Id;
        public int ResourcesCategory => _resourcesCategoryWodId.Id;
        public int BoostSubCategory => _boostSubCategoryWodId.Id;
        public int HeroSubCategory => _heroSubCategoryWodId.Id;
        #endregion

        #region Unity Methods
        /// <summary>
        /// Every table receives its Setup method, which fills it from _consumablesMetadata,
        /// together with a starting capacity. Handlers are registered before the config callback is
        /// added, because SetGameConfig iterates _consumableHandlers and would find it null if it
        /// ran first.
        /// </summary>
        public void AwakeSystem()
        {
            _consumableTypes = new DeferredDictionary<int, ConsumableType>(SetupConsumableTypes, DEFAULT_CONSUMABLE_TYPE_AMOUNT);
            _consumableContentTypes =
                new DeferredDictionary<int, ConsumableTypeWod>(SetupConsumableContentTypes, _consumablesMetadata.ConsumableContentTypes.Length);
            _consumablesByType =
                new DeferredDictionary<ConsumableType, Dictionary<int, ConsumableWod>>(SetupConsumablesByType, DEFAULT_CONSUMABLE_TYPE_AMOUNT);
            _consumablesWod = new DeferredDictionary<int, ConsumableWod>(SetupConsumablesWod, _consumablesMetadata.Consumables.Length);
            _instoreCategories = new DeferredDictionary<int, List<ItemWod>>(SetupInstoreCategories, DEFAULT_CONSUMABLE_TYPE_AMOUNT);
            _subCategoryMappings = new DeferredDictionary<int, int>(SetupSubCategoryMappings, DEFAULT_CONSUMABLE_TYPE_AMOUNT);
            _storeConsumablesByCategoryAndSubCategory = new DeferredDictionary<int, Dictionary<int, Dictionary<int, List<ConsumableWod>>>>(SetupStoreConsumablesByCategoryAndSubCategory, DEFAULT_CONSUMABLE_TYPE_AMOUNT);
            _nonStoreConsumablesByCategoryAndSubCategory = new DeferredDictionary<int, Dictionary<int, List<ConsumableWod>>>(
                SetupNonStoreConsumablesByCategoryAndSubCategory, DEFAULT_CONSUMABLE_TYPE_AMOUNT);
            
            ConsumableSuggester = new ConsumableSuggester();
            AddListeners();
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(SetGameConfig);
        }

        public void PostAwakeSystem()
        {
        }

        /// <summary>
        /// Unhooks every registered handler, so it depends on AddListeners having run in
        /// AwakeSystem.
        /// </summary>
        private void OnDestroy()
        {
            RemoveListeners();
        }
        #endregion
        
        #region Handlers
        /// <summary>
        /// Runs a linear search of the serialized list and returns the first handler that casts to
        /// T. It returns null when no handler matches or the list is empty.
        /// </summary>
        public T GetHandler<T>() where T : class, IConsumableHandler
        {
            T handler = null;
            for (int i = 0; i < _serializedConsumableHandlers.Count; i++)
            {
                handler = _serializedConsumableHandlers[i] as T;

                if (handler != null)
                {
                    break;
                }
            }

            return handler;
        }

        /// <summary>
        /// Returns null when the handler resolved for the type, including the None fallback, is not
        /// a T.
        /// </summary>
        public T GetHandler<T>(ConsumableType type) where T : class, IConsumableHandler
        {
            return GetHandler(type) as T;
        }

        /// <summary>
        /// Falls back to the ConsumableType.None handler, so the caller gets null only when neither
        /// handler is registered.
        /// </summary>
        private IConsumableHandler GetHandler(ConsumableType type)
        {
            _consumableHandlers.TryGetValue(type, out var handler);

            if (handler == null)
            {
                _consumableHandlers.TryGetValue(ConsumableType.None, out handler);
            }

            return handler;
        }
        
        /// <summary>
        /// An unknown consumable id resolves to ConsumableType.None, so it gets the fallback
        /// handler.
        /// </summary>
        public IConsumableHandler GetHandler(int consumableId)
        {
            ConsumableType type = GetConsumableType(consumableId);
            return GetHandler(type);
        }
        #endregion

        #region Game Config
        /// <summary>
        /// Builds the type-to-handler table and subscribes each handler to its events in one pass.
        /// </summary>
        private void AddListeners()
        {
            _consumableHandlers = new Dictionary<ConsumableType, IConsumableHandler>(_serializedConsumableHandlers.Count);

            for (int i = 0; i < _serializedConsumableHandlers.Count; i++)
            {
                ConsumableHandler handler = _serializedConsumableHandlers[i];

                _consumableHandlers.Add(handler.Type, handler);

                handler.AddListeners();
            }
        }

        private void RemoveListeners()
        {
            foreach (IConsumableHandler handler in _consumableHandlers.Values)
            {
                handler.RemoveListeners();
            }
        }

        /// <summary>
        /// Registered in AwakeSystem as the balancing system's config-downloaded callback.
        /// Production types must be set before handlers receive the metadata, and
        /// GetProductionTypeByTimedBuffId returns meaningful values only after this has run.
        /// </summary>
        public void SetGameConfig(GameConfigScriptable config)
        {
            // A timed buff's production type is the resource whose production or capacity its
            // stat modifier raises.
            MillenniumStatsSystem statsSystem = Systems.Get<MillenniumStatsSystem>();
            foreach (TimedBuffWod timedBuff in _consumablesMetadata.TimedBuffs)
                timedBuff.ProductionType = statsSystem.GetProductionType(statsSystem.FindResourceModelByAbilityStatId(timedBuff.PrimaryEffect.TargetStatWodId));
            SetupHandlers();
        }

        /// <summary>
        /// Every registered handler receives the same metadata object.
        /// </summary>
        private void SetupHandlers()
        {
            foreach (IConsumableHandler handler in _consumableHandlers.Values)
            {
                handler.SetGameConfig(_consumablesMetadata);
            }
        }
        
        /// <summary>
        /// Dictionary.Add throws if two content types share an id.
        /// </summary>
        private void SetupConsumableTypes(IDictionary<int, ConsumableType> consumableTypes)
        {
            for (int i = 0; i < _consumablesMetadata.ConsumableContentTypes.Length; i++)
            {
                ConsumableTypeWod consumable = _consumablesMetadata.ConsumableContentTypes[i];

                consumableTypes.Add(consumable.Id, consumable.Type);
            }
        }

        private void SetupConsumableContentTypes(IDictionary<int, ConsumableTypeWod> consumableContentTypes)
        {
            for (int i = 0; i < _consumablesMetadata.ConsumableContentTypes.Length; i++)
            {
                ConsumableTypeWod consumable = _consumablesMetadata.ConsumableContentTypes[i];

                consumableContentTypes.Add(consumable.Id, consumable);
            }
        }

        /// <summary>
        /// Reads _consumableTypes, so that table is filled first. Each new per-type map starts with
        /// room for every consumable.
        /// </summary>
        private void SetupConsumablesByType(IDictionary<ConsumableType, Dictionary<int, ConsumableWod>> consumablesByType)
        {
            for (int i = 0; i < _consumablesMetadata.Consumables.Length; i++)
            {
                ConsumableWod consumable = _consumablesMetadata.Consumables[i];

                ConsumableType type = _consumableTypes.ContainsKey(consumable.ContentTypeWodId)
                    ? _consumableTypes[consumable.ContentTypeWodId]
                    : ConsumableType.None;

                if (!consumablesByType.ContainsKey(type))
                {
                    consumablesByType[type] = new Dictionary<int, ConsumableWod>(_consumablesMetadata.Consumables.Length);
                }
                
                consumablesByType[type].Add(consumable.Id, consumable);
            }
        }

        private void SetupConsumablesWod(IDictionary<int, ConsumableWod> consumablesWod)
        {
            for (int i = 0; i < _consumablesMetadata.Consumables.Length; i++)
            {
                ConsumableWod consumable = _consumablesMetadata.Consumables[i];

                consumablesWod.Add(consumable.Id, consumable);
            }
        }

        /// <summary>
        /// The HashSet per store keeps each category group from being added more than once. For
        /// example, consumable A in category 5 listed in stores 1 and 2, plus consumable B in
        /// category 5 listed in store 1, gives store 1 [group 5] and store 2 [group 5]. Groups keep
        /// the order in which their first consumable appears.
        /// </summary>
        private void SetupInstoreCategories(IDictionary<int, List<ItemWod>> instoreCategories)
        {
            Dictionary<int, HashSet<int>> storesWithCategoriesAdded = new Dictionary<int, HashSet<int>>();
            for (int i = 0; i < _consumablesMetadata.Consumables.Length; i++)
            {
                ConsumableWod consumable = _consumablesMetadata.Consumables[i];
                
                int categoryId = consumable.CategoryWodId;

                if (consumable.ConsumableStores != null && consumable.ConsumableStores.Count > 0)
                {
                    for (int j = 0; j < _consumablesMetadata.Consumables[i].ConsumableStores.Count; j++)
                    {
                        int storeId = consumable.ConsumableStores[j].TargetStoreWodId;

                        if (!storesWithCategoriesAdded.ContainsKey(storeId))
                        {
                            storesWithCategoriesAdded[storeId] = new HashSet<int>();
                        }

                        if (!storesWithCategoriesAdded[storeId].Contains(categoryId))
                        {
                            storesWithCategoriesAdded[storeId].Add(categoryId);
                            
                            if (!instoreCategories.ContainsKey(storeId))
                            {
                                instoreCategories.Add(storeId, new List<ItemWod>(_consumablesMetadata.Consumables.Length));
                            }

                            // GameConfig.GetItem resolves the category id into its
                            // ConsumableGroupWod.
                            instoreCategories[storeId]
                                .Add(GameConfig.GetItem<ConsumableGroupWod>(_consumablesMetadata.ConsumableGroups, categoryId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only consumables with at least one store listing contribute. ContainsKey keeps the first
        /// category seen for each subcategory.
        /// </summary>
        private void SetupSubCategoryMappings(IDictionary<int, int> subCategoryMappings)
        {
            for (int i = 0; i < _consumablesMetadata.Consumables.Length; i++)
            {
                ConsumableWod consumable = _consumablesMetadata.Consumables[i];

                int subCategory = consumable.SubCategoryWodId;

                if (consumable.ConsumableStores != null && consumable.ConsumableStores.Count > 0)
                {
                    for (int j = 0; j < _consumablesMetadata.Consumables[i].ConsumableStores.Count; j++)
                    {
                        if (!subCategoryMappings.ContainsKey(subCategory))
                        {
                            subCategoryMappings[subCategory] = consumable.CategoryWodId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nested maps are created for every listed store. The consumable itself is added only for
        /// the player store, the alliance catalog, or the alliance store when the consumable is not
        /// also in the catalog. Other stores therefore end up with empty subcategory lists.
        /// </summary>
        private void SetupStoreConsumablesByCategoryAndSubCategory(IDictionary<int, Dictionary<int, Dictionary<int, List<ConsumableWod>>>> storeConsumablesByCategoryAndSubCategory)
        {
            for (int i = 0; i < _consumablesMetadata.Consumables.Length; i++)
            {
                ConsumableWod consumable = _consumablesMetadata.Consumables[i];

                int categoryId = consumable.CategoryWodId;
                int subCategoryId = consumable.SubCategoryWodId;

                if (consumable.ConsumableStores != null && consumable.ConsumableStores.Count > 0)
                {
                    for (int j = 0; j < _consumablesMetadata.Consumables[i].ConsumableStores.Count; j++)
                    {
                        int storeId = consumable.ConsumableStores[j].TargetStoreWodId;

                        if (!storeConsumablesByCategoryAndSubCategory.ContainsKey(storeId))
                        {
                            storeConsumablesByCategoryAndSubCategory
                                .Add(storeId, 
                                    new Dictionary<int, Dictionary<int, List<ConsumableWod>>>(DEFAULT_CONSUMABLE_TYPE_AMOUNT));
                        }

                        if (!storeConsumablesByCategoryAndSubCategory[storeId].ContainsKey(categoryId))
                        {
                            storeConsumablesByCategoryAndSubCategory[storeId].Add(categoryId,
                                new Dictionary<int, List<ConsumableWod>>(DEFAULT_CONSUMABLE_TYPE_AMOUNT));
                        }

                        if (!storeConsumablesByCategoryAndSubCategory[storeId][categoryId].ContainsKey(subCategoryId))
                        {
                            storeConsumablesByCategoryAndSubCategory[storeId][categoryId].Add(subCategoryId,
                                new List<ConsumableWod>(_consumablesMetadata.Consumables.Length));
                        }
                        // The && binds tighter than ||. A consumable listed in both the alliance
                        // store and the catalog therefore appears only under the catalog. Its
                        // alliance-store subcategory list is still created but stays empty unless
                        // other consumables fill it.
                        bool isNotInCatalog = consumable.ConsumableStores.Find(store => store.TargetStoreWodId == AllianceCatalogId) == null;
                        if (storeId == PlayerStoreId ||
                            (storeId == AllianceStoreId && isNotInCatalog ||
                             storeId == AllianceCatalogId))
                        {
                            storeConsumablesByCategoryAndSubCategory[storeId][categoryId][subCategoryId].Add(consumable);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is the complement of the store table: only consumables whose store list is null or
        /// empty are grouped here.
        /// </summary>
        private void SetupNonStoreConsumablesByCategoryAndSubCategory(IDictionary<int, Dictionary<int, List<ConsumableWod>>> nonStoreConsumablesByCategoryAndSubCategory)
        {
            for (int i = 0; i < _consumablesMetadata.Consumables.Length; i++)
            {
                ConsumableWod consumable = _consumablesMetadata.Consumables[i];

                int categoryId = consumable.CategoryWodId;
                int subCategoryId = consumable.SubCategoryWodId;

                if (consumable.ConsumableStores == null ||
                    consumable.ConsumableStores.Count == 0)
                {
                    if (!nonStoreConsumablesByCategoryAndSubCategory.ContainsKey(categoryId))
                    {
                        nonStoreConsumablesByCategoryAndSubCategory
                            .Add(categoryId,
                                new Dictionary<int, List<ConsumableWod>>(DEFAULT_CONSUMABLE_TYPE_AMOUNT));
                    }

                    if (!nonStoreConsumablesByCategoryAndSubCategory[categoryId].ContainsKey(subCategoryId))
                    {
                        nonStoreConsumablesByCategoryAndSubCategory[categoryId].Add(subCategoryId,
                            new List<ConsumableWod>(_consumablesMetadata.Consumables.Length));
                    }
                    
                    nonStoreConsumablesByCategoryAndSubCategory[categoryId][subCategoryId].Add(consumable);
                }
            }
        }
        #endregion

        #region Details
        /// <summary>
        /// Checks both the type bucket and the id, so an unknown type gives false instead of
        /// throwing.
        /// </summary>
        public bool IsConsumableOfType(int consumableId, ConsumableType type)
        {
            return _consumablesByType.ContainsKey(type) && _consumablesByType[type].ContainsKey(consumableId);
        }

        /// <summary>
        /// Returns a new empty list, not null, for a store with no categories.
        /// </summary>
        public List<ItemWod> GetConsumableItemCategories(int storeId)
        {
            return _instoreCategories.ContainsKey(storeId) ? _instoreCategories[storeId] : new List<ItemWod>(0);
        }

        /// <summary>
        /// The store table is checked first. When that misses, the default -1 or the player store
        /// falls back to the consumables with no store listing. Any other store that misses returns
        /// null.
        /// </summary>
        public Dictionary<int, List<ConsumableWod>> GetStoreConsumablesPerCategory(int categoryId, int storeId = -1)
        {
            if (_storeConsumablesByCategoryAndSubCategory.ContainsKey(storeId) &&
                _storeConsumablesByCategoryAndSubCategory[storeId].ContainsKey(categoryId))
            {
                return _storeConsumablesByCategoryAndSubCategory[storeId][categoryId];
            }

            if (storeId == -1 || storeId == PlayerStoreId)
            {
                if (_nonStoreConsumablesByCategoryAndSubCategory.ContainsKey(categoryId))
                {
                    return _nonStoreConsumablesByCategoryAndSubCategory[categoryId];
                }
            }

            return null;
        }

        /// <summary>
        /// A CoreIcon of "none" is reported as null, the same as an unknown consumable.
        /// </summary>
        public string GetCoreIcon(int consumableWodId)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableWodId);

            return consumable != null ? consumable.CoreIcon != "none" ? consumable.CoreIcon : null : null;
        }

        /// <summary>
        /// The consumable's Tier is used as an index into TierColorConfig. An unknown consumable
        /// gets entry 0.
        /// </summary>
        public ConsumableTierColors.TierColor GetConsumableTierColor(int consumableWodId)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableWodId);

            return consumable != null ? _consumableTierColors.TierColorConfig[consumable.Tier] : _consumableTierColors.TierColorConfig[0];
        }

        public string GetFlavorIcon(int consumableWodId)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableWodId);

            return consumable != null ? consumable.Flavor : "Unknown";
        }

        /// <summary>
        /// Returns an empty string when the consumable is not listed in that store.
        /// </summary>
        public string GetCurrencyIcon(int consumableWodId, int storeId)
        {
            IQuantityItemWod consumableCosts = GetConsumableCosts(consumableWodId, storeId);

            return consumableCosts != null ? Systems.Get<CurrencySystem>().GetCurrencyIconName(consumableCosts.Id) : string.Empty;
        }
        
        /// <summary>
        /// Walks categories in the dictionary's enumeration order, looks only at each category's
        /// first subcategory list, and uses the first non-null consumable found to get the store's
        /// currency icon.
        /// </summary>
        public string GetCurrencyIcon(int storeId)
        {
            if (_storeConsumablesByCategoryAndSubCategory.ContainsKey(storeId))
            {
                List<Dictionary<int, List<ConsumableWod>>> list =
                    _storeConsumablesByCategoryAndSubCategory[storeId].Values.ToList();
                
                for (int i = 0; i < list.Count; i++)
                {
                    List<List<ConsumableWod>> subcat = list[i].Values.ToList();

                    if (subcat.Count > 0)
                    {
                        if (subcat[0].Count > 0 && subcat[0][0] != null)
                        {
                            return GetCurrencyIcon(subcat[0][0].Id, storeId);
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns ConsumableType.None for an unknown consumable id.
        /// </summary>
        public ConsumableType GetConsumableType(int consumableWodId)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableWodId);
            return consumable != null ? _consumableTypes[consumable.ContentTypeWodId] : ConsumableType.None;
        }

        public int GetCategory(int consumableId)
        {
            return GetConsumableByWod(consumableId).CategoryWodId;
        }

        public ConsumableWod GetConsumableByWod(int consumableId)
        {
            _consumablesWod.TryGetValue(consumableId, out ConsumableWod consumable);
            return consumable;
        }

        public TimeSkipWod GetTimeSkipByWodId(int timeSkipConsumableWodId)
        {
            foreach (TimeSkipWod timeSkip in _consumablesMetadata.TimeSkips)
            {
                if (timeSkip.Id == timeSkipConsumableWodId)
                {
                    return timeSkip;
                }
            }

            return null;
        }
        
        public TimeSkipTypeWod GetTimeSkipTypeByWodId(int timeSkipTypeWodId)
        {
            foreach (TimeSkipTypeWod timeSkipType in _consumablesMetadata.TimeSkipTypes)
            {
                if (timeSkipType.Id == timeSkipTypeWodId)
                {
                    return timeSkipType;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns 0 when the subcategory has no mapping, because TryGetValue leaves the int at its
        /// default.
        /// </summary>
        public int GetSubCategoryCategory(int subCategoryId)
        {
            _subCategoryMappings.TryGetValue(subCategoryId, out int categoryId);
            return categoryId;
        }

        /// <summary>
        /// Passes on null when no consumable has that type.
        /// </summary>
        public List<ConsumableWod> GetConsumableListOfType(ConsumableType consumableType)
        {
            return GetConsumablesOfType(consumableType)?.Values.ToList();
        }
        
        public Dictionary<int, ConsumableWod> GetConsumablesOfType(ConsumableType consumableType)
        {
            _consumablesByType.TryGetValue(consumableType, out Dictionary<int, ConsumableWod> list);

            return list;

        }

        /// <summary>
        /// Returns null when the type has no consumables at all. A known type with no match in the
        /// subcategory gives an empty list.
        /// </summary>
        public List<ConsumableWod> GetConsumablesOfTypeAndSubcategory(ConsumableType consumableType, int subcategory)
        {
            if (!_consumablesByType.ContainsKey(consumableType))
            {
                return null;
            }
            
            List<ConsumableWod> result = new List<ConsumableWod>();;
            
            foreach (ConsumableWod consumable in _consumablesByType[consumableType].Values)
            {
                if (consumable.SubCategoryWodId == subcategory)
                {
                    result.Add(consumable);
                }
            }
            return result;
        }

        /// <summary>
        /// An unknown group id becomes the key "[UnknownCategory:id]" and still goes through affix
        /// formatting and localization.
        /// </summary>
        public string GetCategoryName(int itemId)
        {
            ConsumableGroupWod icon = Array.Find(_consumablesMetadata.ConsumableGroups, temp => temp.Id == itemId);

            string categoryName = icon != null ? icon.Name : $"[UnknownCategory:{itemId}]";
            
            return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(categoryName));
        }

        /// <summary>
        /// The group id must exist in ConsumableGroups, because the result of Array.Find is
        /// dereferenced directly.
        /// </summary>
        public int GetGroupDisplayOrder(int groupId)
        {
            return Array.Find(_consumablesMetadata.ConsumableGroups, temp => temp.Id == groupId).DisplayOrder;
        }

        /// <summary>
        /// Packs and time skips are the only types treated as usable more than once at a time.
        /// </summary>
        public bool IsMultiUsable(int consumableId)
        {
            return IsConsumableOfType(consumableId, ConsumableType.Pack) ||
                   IsConsumableOfType(consumableId, ConsumableType.TimeSkip);
        }

        /// <summary>
        /// Returns null for an unknown consumable and for a store where the consumable is not
        /// listed.
        /// </summary>
        public IQuantityItemWod GetConsumableCosts(int itemId, int storeId)
        {
            ConsumableWod consumable = GetConsumableByWod(itemId);

            if (consumable != null)
            {
                ConsumableStoreWod consumableInStore = consumable.ConsumableStores.Find(store => store.TargetStoreWodId == storeId);

                return consumableInStore != null ? consumableInStore.Costs : null;
            }

            return null;
        }

        /// <summary>
        /// A storeId of 0 means the player store. A consumable with no cost in that store is priced
        /// at 0.
        /// </summary>
        public double GetCost(int consumableId, int storeId = 0)
        {
            storeId = storeId == 0 ? PlayerStoreId : storeId;
            IQuantityItemWod costs = GetConsumableCosts(consumableId, storeId);
            return costs != null ? costs.Quantity : 0;
        }

        /// <summary>
        /// Follows the consumable's TargetContentWodId into the time-skip table to read how many
        /// seconds one use skips.
        /// </summary>
        public long GetTimeSkippedDuration(int itemId)
        {
            int contentId = GetConsumableByWod(itemId).TargetContentWodId;
            return GameConfig.GetItem<TimeSkipWod>(_consumablesMetadata.TimeSkips, contentId)
                    .PrimaryEffect.TimeSkippedSeconds;
        }

        /// <summary>
        /// Follows TargetContentWodId into the pack table to read the resource amount one pack
        /// grants.
        /// </summary>
        public long GetPackResourceQuantity(int packId)
        {
            int contentId = GetConsumableByWod(packId).TargetContentWodId;
            return GameConfig.GetItem<PackWod>(_consumablesMetadata.Packs, contentId)
                .PrimaryEffect.Value;
        }

        public double GetActiveMarchBoostQuantity(int itemId)
        {
            int contentId = GetConsumableByWod(itemId).TargetContentWodId;
            return GameConfig.GetItem<ActiveMarchBoostWod>(_consumablesMetadata.ActiveMarchBoosts, contentId)
                .PrimaryEffect.Value;
        }

        /// <summary>
        /// Returns the affix-formatted name key without localizing it, or null for an unknown id.
        /// </summary>
        public string GetName(int consumableId)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableId);

            return consumable != null ? 
                Systems.Get<IAffixesHolder>().Affixes.Name.Format(consumable.Name) : null;
        }

        /// <summary>
        /// The long-name key is localized with the primary and secondary effect strings as its two
        /// format arguments. An unknown consumable gives an empty string.
        /// </summary>
        public string GetLocalizedLongName(int consumableId)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableId);

            string locKey = consumable != null
                ? Systems.Get<IAffixesHolder>().Affixes.ConsumableLongName.Format(consumable.Name) : null;

            return locKey != null ? Systems.Get<LocalizationSystem>().Text(locKey, GetLocalizedEffectValue(consumableId), GetLocalizedSecondaryEffectValue(consumableId)) : string.Empty;
        }

        public string GetLocalizedLongName(int consumableId, string section)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableId);

            string locKey = consumable != null
                ? Systems.Get<IAffixesHolder>().Affixes.ConsumableLongName.Format(consumable.Name) : null;

            return locKey != null ? Systems.Get<LocalizationSystem>().Text(locKey, GetLocalizedEffectValue(consumableId, section), GetLocalizedSecondaryEffectValue(consumableId, section)) : string.Empty;
        }

        public string GetLocalizedDescription(int consumableId)
        {
            IConsumableHandler handler = GetHandlerByConsumableId(consumableId);

            return handler.GetLocalizedDescription(consumableId);
        }

        public string GetLocalizedDescription(int consumableId, string section)
        {
            IConsumableHandler handler = GetHandlerByConsumableId(consumableId);

            return handler.GetLocalizedDescription(consumableId, section);
        }

        /// <summary>
        /// Whether a consumable can be used from inventory is decided by its type's handler.
        /// </summary>
        public bool GetUsableInInventory(int consumableId)
        {
            IConsumableHandler handler = GetHandlerByConsumableId(consumableId);

            return handler.IsUsableInInventory(consumableId);
        }

        /// <summary>
        /// Uses an exact equality test, so an amount above the owned count returns false.
        /// </summary>
        public bool IsUsingLastConsumable(int consumableId, int amount, int storeId)
        {
            int totalConsumableCount = Systems.Get<InventorySystem>().GetConsumableCountById(consumableId, storeId);
            
            return totalConsumableCount - amount == 0;
        }

        public void BuyAndUseConsumable(int consumableId, int amount, bool shouldTryForHardCurrency = true)
        {
            GetHandlerByConsumableId(consumableId).BuyAndUseConsumable(consumableId, amount, shouldTryForHardCurrency);
        }

        public void UseConsumableFromInventory(int consumableId, int amount)
        {
            GetHandlerByConsumableId(consumableId).UseConsumableFromInventory(consumableId, amount);
        }

        /// <summary>
        /// Sends one RecallMarchEvent per unit. When buyAndUse is set, the events are sent from the
        /// callback that CurrencySystem.TryHardCurrencyAction receives and carry true as the flag,
        /// and are otherwise sent directly with false.
        /// </summary>
        public void UseMarchRecallConsumable(int consumableId, int amount, long marchTaskId, bool buyAndUse)
        {
            long accountId = Systems.Get<PELSALIA.Millennium.AccountSystem>().BaseId;
            if (buyAndUse)
            {
                Systems.Get<CurrencySystem>().TryHardCurrencyAction(consumableId, amount, () =>
                {
                    for (int i = 0; i < amount; i++)
                    {
                        EventsManager.SendEvent(new RecallMarchEvent().Set(accountId, marchTaskId, consumableId, true));
                    }
                }, HardCurrencyActionType.BuyAndUseConsumable);
            }
            else
            {
                for (int i = 0; i < amount; i++)
                {
                    EventsManager.SendEvent(new RecallMarchEvent().Set(accountId, marchTaskId, consumableId, false));
                }
            }
        }

        public string GetLocalizedEffectValue(int consumableId)
        {
            IConsumableHandler handler = GetHandlerByConsumableId(consumableId);

            return handler.GetLocalizedPrimaryEffectValue(consumableId);
        }

        public string GetLocalizedEffectValue(int consumableId, string section)
        {
            IConsumableHandler handler = GetHandlerByConsumableId(consumableId);

            return handler.GetLocalizedPrimaryEffectValue(consumableId, section);
        }

        public string GetLocalizedSecondaryEffectValue(int consumableId)
        {
            IConsumableHandler handler = GetHandlerByConsumableId(consumableId);

            return handler.GetLocalizedSecondaryEffectValue(consumableId);
        }

        public string GetLocalizedSecondaryEffectValue(int consumableId, string section)
        {
            IConsumableHandler handler = GetHandlerByConsumableId(consumableId);

            return handler.GetLocalizedSecondaryEffectValue(consumableId, section);
        }

        /// <summary>
        /// Uses the same None fallback as GetHandler(ConsumableType).
        /// </summary>
        private IConsumableHandler GetHandlerByConsumableId(int consumableId)
        {
            IConsumableHandler handler = null;

            ConsumableType type = GetConsumableType(consumableId);
            _consumableHandlers.TryGetValue(type, out handler);

            if (handler == null)
            {
                _consumableHandlers.TryGetValue(ConsumableType.None, out handler);
            }

            return handler;
        }

        /// <summary>
        /// In the player store, or with storeId 0, the limit is the content type's
        /// MaximumBuyableSliderValue. In other stores it is floor(balance / cost), using the
        /// alliance fund for the catalog and loyalty points otherwise. For example, 1000 loyalty
        /// points and a cost of 300 give 3. In the alliance store, an owned count of 2 gives 2,
        /// while an owned count of 0 or 5 gives the affordable 3. An unknown content type gives 50.
        /// </summary>
        public int GetMaximumBuyableSliderValue(int consumableId, int storeId = 0)
        {
            int maxBuyableQuantity = DEFAULT_CONSUMABLE_TYPE_AMOUNT;
            ConsumableWod consumable = _consumablesWod[consumableId];
            
            if (storeId == PlayerStoreId || storeId == 0)
            {
                if (_consumableContentTypes.ContainsKey(consumable.ContentTypeWodId))
                {
                    ConsumableTypeWod consumableContentType = _consumableContentTypes[consumable.ContentTypeWodId];
                    return consumableContentType.MaximumBuyableSliderValue;
                }
            }

            if (_consumableContentTypes.ContainsKey(consumable.ContentTypeWodId))
            {
                MillenniumStatsSystem millenniumStatsSystem = Systems.Get<MillenniumStatsSystem>();
                ResourceModel resource = storeId == AllianceCatalogId
                    ? millenniumStatsSystem.AllianceFund
                    : millenniumStatsSystem.LoyaltyPoints;
                
                double itemCost = GetCost(consumableId, storeId);
                int limitedCanAfford = Mathf.FloorToInt((float)(resource.CurrentValue / itemCost));

                if (storeId == AllianceStoreId)
                {
                    int itemsPossessed = Systems.Get<InventorySystem>().GetConsumableCountById(consumableId, storeId);
                    return itemsPossessed <= limitedCanAfford && itemsPossessed > 0
                        ? itemsPossessed
                        : limitedCanAfford;
                }

                maxBuyableQuantity = limitedCanAfford;
            }

            return maxBuyableQuantity;
        }

        /// <summary>
        /// AnySource collects into a HashSet because both helpers can add the same store-listed id.
        /// The set drops those duplicates before the list is returned.
        /// </summary>
        public List<int> GetConsumablesByType(ConsumableType consumableType, ConsumableSource methodToObtainConsumable)
        {
            switch (methodToObtainConsumable)
            {
                case ConsumableSource.CanBePurchasedByPlayer:
                    List<int> consumablesList = new List<int>();
                    AddPurchaseableConsumables(consumableType, consumablesList);
                    return consumablesList;
                case ConsumableSource.OnlyAvailableThroughRewards:
                    List<int> consumablesListRewards = new List<int>();
                    AddNonPurchaseableConsumables(consumableType, consumablesListRewards);
                    return consumablesListRewards;
                case ConsumableSource.AnySource:
                    HashSet<int> list = new HashSet<int>();
                    AddPurchaseableConsumables(consumableType, list);
                    AddNonPurchaseableConsumables(consumableType, list);
                    return new List<int>(list);
                default:
                    throw new ArgumentOutOfRangeException(nameof(methodToObtainConsumable), methodToObtainConsumable, null);
            }
        }

        /// <summary>
        /// Adds every id of the type, whether or not it has store listings.
        /// </summary>
        private void AddNonPurchaseableConsumables(ConsumableType consumableType, ICollection<int> container)
        {
            if (_consumablesByType.TryGetValue(consumableType, out Dictionary<int, ConsumableWod> affordableConsumables))
            {
                foreach (int consumable in affordableConsumables.Keys)
                {
                    container.Add(consumable);
                }
            }
        }

        /// <summary>
        /// Keeps only consumables with at least one store listing.
        /// </summary>
        private void AddPurchaseableConsumables(ConsumableType consumableType, ICollection<int> container)
        {
            if (_consumablesByType.TryGetValue(consumableType, out Dictionary<int, ConsumableWod> affordableConsumables))
            {
                foreach (ConsumableWod consumable in affordableConsumables.Values)
                {
                    if (consumable.ConsumableStores != null && consumable.ConsumableStores.Count > 0)
                    {
                        container.Add(consumable.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Iterates backwards so RemoveAt does not shift entries that are still to be checked. A
        /// pack is kept only when its primary effect targets resourcePossessedId.
        /// </summary>
        public List<int> GetPacks(int resourcePossessedId, ConsumableSource canBeBought)
        {
            List<int> packs = GetConsumablesByType(ConsumableType.Pack, canBeBought);
            for (int i = packs.Count - 1; i >= 0; i--)
            {
                int contentId = GetConsumableByWod(packs[i]).TargetContentWodId;
                if (GameConfig.GetItem<PackWod>(_consumablesMetadata.Packs, contentId)
                        .PrimaryEffect.TargetResourceWodId != resourcePossessedId)
                {
                    packs.RemoveAt(i);
                }
            }

            return packs;
        }

        /// <summary>
        /// Collects, across every category, the ids filed under the given subcategory. It returns
        /// an empty list when storeId has no store table.
        /// </summary>
        private List<int> GetConsumablesBySubcategory(WodIdAsset subCategory, int storeId)
        {
            List<int> consumables = new List<int>();
            
            if (_storeConsumablesByCategoryAndSubCategory.ContainsKey(storeId))
            {
                foreach (Dictionary<int, List<ConsumableWod>> category in _storeConsumablesByCategoryAndSubCategory[PlayerStoreId].Values)
                {
                    if (category.ContainsKey(subCategory.Id))
                    {
                        List<ConsumableWod> items = category[subCategory.Id];

                        for (int i = 0; i < items.Count; i++)
                        {
                            consumables.Add(items[i].Id);
                        }
                    }
                }
            }

            return consumables;
        }

        public List<int> GetProspectingConsumables()
        {
            return GetConsumablesBySubcategory(_prospectingSubCategoryWodId, PlayerStoreId);
        }

        /// <summary>
        /// Rounds up so the last partial skip is counted. For example, 3700 seconds left with a
        /// 3600-second skip gives ceil(1.03) = 2.
        /// </summary>
        public int GetMaximumUsableTimeSkip(int timeSkipId, ITask task)
        {
            long timeSkipSeconds = GetTimeSkippedDuration(timeSkipId);
            long taskSecondsLeft = task.SecondsLeft;
            int maxCanBeUsed = Mathf.CeilToInt((float)taskSecondsLeft / (float)timeSkipSeconds);

            return maxCanBeUsed;
        }

        /// <summary>
        /// Divides the shortfall by the pack size and rounds up. For example, a cost of 5000 with
        /// 1200 owned and 1000 per pack gives ceil(3.8) = 4. Owning more than the cost gives 0 or
        /// less.
        /// </summary>
        public int GetMaximumUsablePack(int packId, long cost, int possessedResourceId)
        {
            long packQuantity = GetPackResourceQuantity(packId);
            long possessedResourceCost = Systems.Get<MillenniumStatsSystem>().GetPossesedResourceQuantity(possessedResourceId);
            int maxCanBeUsed = Mathf.CeilToInt((float)(cost - possessedResourceCost) / (float)packQuantity);

            return maxCanBeUsed;
        }

        /// <summary>
        /// Costs nothing when the requirement is already met for timesBuying purchases. Otherwise
        /// the suggester prices quantity times timesBuying, and the result is 0 when no pack option
        /// exists.
        /// </summary>
        public double GetInstantBuyResourceCost(QuantityItemWod resourceCost, long timesBuying = 1)
        {
            if (StatRequirementHelper.IsFulfilled(resourceCost, timesBuying))
            {
                return 0;
            }

            ConsumableSuggester.ConsumablePackOption packOption = ConsumableSuggester.GetBestResourcePackOption(resourceCost.Id, resourceCost.IntegerQuantity * timesBuying);
            return packOption != null ? packOption.TotalCost : 0;
        }

        /// <summary>
        /// Sums the single-resource prices, so each resource is priced on its own.
        /// </summary>
        public double GetInstantBuyResourceCost(List<QuantityItemWod> resourceCostList, long timesBuying = 1)
        {
            double instantBuyCost = 0;

            foreach (QuantityItemWod resourceCost in resourceCostList)
            {
                instantBuyCost += GetInstantBuyResourceCost(resourceCost, timesBuying);
            }

            return instantBuyCost;
        }

        /// <summary>
        /// Reads the ProductionType that SetGameConfig assigned.
        /// </summary>
        public string GetProductionTypeByTimedBuffId(int buffId)
        {
            TimedBuffWod timedBuff = GameConfig.GetItem<TimedBuffWod>(_consumablesMetadata.TimedBuffs, buffId);

            return timedBuff.ProductionType;
        }

        /// <summary>
        /// Uses only the first mapping from the metadata, and returns 0 when none are defined.
        /// </summary>
        public double GetInstantBuyTimeskipCost(int secondsToSkip)
        {
            TimeSkipInstantBuyMapping[] timeskipInstantBuyMapping = _consumablesMetadata.TimeSkipInstantBuyMappings;
            if (timeskipInstantBuyMapping.Length > 0)
            {
                return ConsumableSuggester.GetBestTimeSkipOption(timeskipInstantBuyMapping[0].Id, secondsToSkip).TotalCost;
            }

            return 0;
        }

        /// <summary>
        /// Resolves consumable to content type to UseFlowId, then looks for that flow among the
        /// serialized single-use flows.
        /// </summary>
        public bool IsSingleUse(int consumableId)
        {
            int useFlowId = _consumableContentTypes[_consumablesWod[consumableId].ContentTypeWodId].UseFlowId;
            return _singleUseFlows.Find(singleUseFlow => singleUseFlow.Id == useFlowId) != null;
        }

        /// <summary>
        /// Owning any consumable of the type gives a cost of 0 and sets isInInventory. Otherwise
        /// the cost is the first store listing of the first consumable of that type, truncated to
        /// int, or 0 when the type has no consumables.
        /// </summary>
        public int GetCostIfNotInInventory(ConsumableType consumableType, out bool isInInventory)
        {
            isInInventory = false;

            List<ValueStat> ownedConsumables =
                Systems.Get<InventorySystem>().GetAvailableConsumablesOfType(consumableType);

            if (ownedConsumables != null && ownedConsumables.Count > 0)
            {
                isInInventory = true;
                return 0;
            }

            List<ConsumableWod> consumables =
                Systems.Get<ConsumablesSystem>().GetConsumableListOfType(consumableType);

            if (consumables != null && consumables.Count > 0)
            {
                return (int) consumables[0].ConsumableStores[0].Costs.Quantity;
            }

            return 0;
        }

        public LocalizationKey GetUseFromInventoryWarningLocId(int consumableId)
        {
            IConsumableHandler handler = GetHandlerByConsumableId(consumableId);

            return handler != null ? handler.GetUseFromInventoryWarningLocId() : null;
        }

        /// <summary>
        /// Returns -1 when no purchasable pack grants that resource. Pack contents are read through
        /// the pack handler.
        /// </summary>
        public int GetFirstConsumablePackWithResource(int resourceId)
        {
            List<int> packs = GetConsumablesByType(ConsumableType.Pack, ConsumableSource.CanBePurchasedByPlayer);

            for (int i = 0; i < packs.Count; i++)
            {
                ConsumableWod consumable = GetConsumableByWod(packs[i]);

                PackWod pack = GetHandler<ConsumablePackHandler>().GetPackWod(consumable.TargetContentWodId);
                
                if (pack.PrimaryEffect.TargetResourceWodId == resourceId)
                {
                    return packs[i];
                }
            }

            return -1;
        }

        /// <summary>
        /// Subtracts the task's free-skip threshold so only the paid part of the remaining time is
        /// priced. For example, 600 seconds left with free skip at 300 prices 300 seconds. The
        /// total is truncated to int.
        /// </summary>
        public int GetInstantTimeSkipCost(ITask activeTask)
        {
            int freeSkip = 0;
            IFreeSkippableTask freeSkippableTask = activeTask as IFreeSkippableTask;
            if (freeSkippableTask != null)
            {
                freeSkip = freeSkippableTask.FreeSkipAtSecondsLeft;
            }

            ConsumableSuggester.ConsumablePackOption packOption = ConsumableSuggester.GetBestTimeSkipOption(_timeSkipInstantBuyMapping.Id, activeTask.SecondsLeft - freeSkip);

            return (int)packOption.TotalCost;
        }

        /// <summary>
        /// Every id goes into the inventory list. Ids sold in the player store are also added to
        /// the store list.
        /// </summary>
        public void CheckConsumablesInInventoryOrStore(List<int> consumables, out List<int> consumablesMightBeInStore, out List<int> consumablesMightBeInInventory)
        {
            consumablesMightBeInStore = new List<int>();
            consumablesMightBeInInventory = new List<int>();
            for (var i = 0; i < consumables.Count; i++)
            {
                int consumableId = consumables[i];

                if (CanBuyConsumableFromPlayerStore(consumableId))
                {
                    consumablesMightBeInInventory.Add(consumableId);
                    consumablesMightBeInStore.Add(consumableId);
                }
                else
                {
                    consumablesMightBeInInventory.Add(consumableId);
                }
            }
        }

        public bool IsInAnyStore(int consumableWodId)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableWodId);

            return consumable != null && consumable.ConsumableStores != null && consumable.ConsumableStores.Count > 0;
        }

        /// <summary>
        /// Both costs come from the player store. A consumable not sold there counts as 0 and so
        /// sorts first in ascending order.
        /// </summary>
        public int CompareCostsBetween(int consumableId1, int consumableId2)
        {
            double costOne = GetCost(consumableId1);
            double costTwo = GetCost(consumableId2);

            return costOne.CompareTo(costTwo);
        }

        public string GetTitle(int consumableId)
        {
            _consumablesWod.TryGetValue(consumableId, out ConsumableWod consumable);

            return consumable != null ? Systems.Get<IAffixesHolder>().Affixes.Title.Format(consumable.Name) : null;
        }

        /// <summary>
        /// True only when one of the consumable's store listings targets the player store.
        /// </summary>
        public bool CanBuyConsumableFromPlayerStore(int consumableWodId)
        {
            ConsumableWod consumable = GetConsumableByWod(consumableWodId);
            return consumable.ConsumableStores != null && consumable.ConsumableStores.Count > 0 && consumable.ConsumableStores.Find(temp => temp.TargetStoreWodId == PlayerStoreId) != null;
        }
        #endregion
        public int GetDisassembleEquipmentConsumableId()
        {
            return  120299754;
        }

        /// <summary>
        /// Chooses which consumables GetConsumablesByType returns.
        /// </summary>
        public enum ConsumableSource
        {
            CanBePurchasedByPlayer = 0,
            OnlyAvailableThroughRewards = 1,
            AnySource = 2,
        }
    }
}
