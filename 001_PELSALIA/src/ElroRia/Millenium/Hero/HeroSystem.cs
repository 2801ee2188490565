/*
 * Keeps the client's view of the player's hero: it turns hero metadata into lookup tables of skill
 * characteristics and skill levels, then keeps level, experience and skill points in step with
 * data arriving through events. SetSystemHelper must run before those events matter, because it
 * supplies the helper most members read and registers the login, hero-updated, stats-updated and
 * XP-granted handlers. A login clears the cached hero and level and sends a hero query. The
 * resulting hero update sets the display level, raises level-up UI only when a prior level was
 * known, and rewrites which skill level is owned per characteristic. UI code then reads
 * progress-bar values, localized skill names and skill-tree line states from these tables.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Hero;
using ElroRia.Millenium.Commons.Metadata;
using PELSALIA.Millennium;
using ElroRia.Millenium.Hero.Events;
using ElroRia.Millenium.Hero.UI.Screens;
using ElroRia.Millenium.Hero.UI.Widgets;
using ElroRia.Millenium.SkillTree;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats;
using UnityEngine;

namespace ElroRia.Millenium.Hero
{
    /// <summary>
    /// Set-up runs in two steps: AwakeSystem builds the metadata tables and PostAwakeSystem fetches
    /// the localization system. Event handling starts only once SetSystemHelper is called.
    /// </summary>
    public class HeroSystem : MoonshotsMonoBehaviour, ISystem
    {
        /// <summary>
        /// SetupData reads HeroLevels, HeroSkillLevels and HeroSkillCharacteristics from this
        /// asset, so it must be assigned before AwakeSystem runs.
        /// </summary>
        [SerializeField, NotNull]
        private HeroMetadata _heroMetadata;

        /// <summary>
        /// OnStatsUpdatedEvent ignores experience differences under one point. TotalExperience is
        /// stored truncated, so a stat of 120.6 against a stored 120 differs by 0.6 and sends no
        /// hero query.
        /// </summary>
        private const double ExpEpsilon = 1.0;

        public HeroSystemHelper Helper
        {
            get { return _helper; }
        }

        /// <summary>
        /// Stays null until SetSystemHelper runs; most getters and handlers dereference it without
        /// a check.
        /// </summary>
        private HeroSystemHelper _helper;
        
        private LocalizationSystem _localizationSystem;
        private HeroStatus _heroStatus;
        private Com.Elroria.Millennium.Protobuf.Hero.Hero _protobufHero;
        /// <summary>
        /// One instance is reused, so each read of GetHeroExperienceBarParameters overwrites the
        /// fields seen by anyone still holding an earlier result.
        /// </summary>
        private readonly ExperienceProgressBarParameters _experienceBarParameters = new ExperienceProgressBarParameters();

        #region Public fields

        /// <summary>
        /// This event is invoked every time the status of the Hero is updated, and can be null if no one is listening.
        /// </summary>
        public Action HeroSystemUpdated { get; set;  }

        #endregion

        /// <summary>
        /// Level 0 is an invalid state.
        /// </summary>
        private int Level
        {
            // This is the zero-based index into HeroLevels used by the experience getters.
            // DisplayLevel 1 gives 0, and DisplayLevel 0 (after login, before a hero arrives)
            // gives -1, which those getters treat as out of range.
            get { return DisplayLevel - 1; }
        }

        #region Hero metadata

        public List<HeroSkill> HeroSkills { get; private set; }

        /// <summary>
        /// Maps a characteristic id to all its level wods. SetupData sorts each list by ascending
        /// Level, and IsSkillLevelObtained relies on that order when it compares list positions.
        /// </summary>
        private readonly Dictionary<int, List<HeroSkillLevelWod>> _heroSkillLevelsByBaseId = new Dictionary<int, List<HeroSkillLevelWod>>();
        /// <summary>
        /// Maps a characteristic id to the level wod id the player owns, with -1 meaning none.
        /// SetupData seeds every characteristic with -1; SetOwnedSkillLevels can also add keys the
        /// metadata lacks.
        /// </summary>
        private readonly Dictionary<int, int> _playerOwnedHeroSkillLevels = new Dictionary<int, int>();

        /// <summary>
        /// Maps a level wod id to its wod; it is the source for both the per-characteristic lists
        /// and ownership lookups.
        /// </summary>
        private readonly Dictionary<int, HeroSkillLevelWod> _rawHeroSkillLevels = new Dictionary<int, HeroSkillLevelWod>();
        private readonly Dictionary<int, HeroSkillCharacteristicWod> _heroSkillCharacteristics = new Dictionary<int, HeroSkillCharacteristicWod>();

        /// <summary>
        /// Set to the number of HeroLevels entries; IsMaxLevel and the percent getters compare
        /// DisplayLevel against it.
        /// </summary>
        public int MaxLevel { get; private set; }

        /// <summary>
        /// Holds the Level field of the HeroLevels entry whose Id matches the hero's LevelWodId. It
        /// is 0 before any hero arrives, after login, or when the id is unknown.
        /// </summary>
        public int DisplayLevel { get; private set; }

        /// <summary>
        /// Set from the experience stat truncated to a whole number. OnCheckHeroXpGrantedEvent may
        /// add granted XP ahead of the next stats update.
        /// </summary>
        public double TotalExperience { get; private set; }
        public long TotalSkillPoints { get; private set; }
        /// <summary>
        /// Reset to TotalSkillPoints on every stats and hero update; nothing in this class reduces
        /// it.
        /// </summary>
        public long AvailableSkillPoints { get; private set; }

        /// <summary>
        /// Gets or sets the status of the hero.
        /// </summary>
        /// <value>The hero status.</value>
        public HeroStatus HeroStatus
        {
            get { return _heroStatus; }
            set
            {
                // An event is sent only on a real change, so assigning the current status again
                // raises nothing.
                if (_heroStatus != value)
                {
                    _heroStatus = value;
                    EventsManager.SendEvent(new HeroStatusUpdatedEvent().Set(value));
                }
            }
        }

        public string GetHero3DmodelFromVisualId(int visualId)
        {
            // Any non-positive id falls back to the helper's default visual.
            if (visualId <= 0)
            {
                return _helper.GetHero3DModelId(_helper.GetDefaultHeroVisualWodId());
            }

            return _helper.GetHero3DModelId(visualId);
        }

        public int VisualWodId
        {
            // Before a hero is cached, this needs the helper to be set and to have at least one
            // model id.
            get { return (_protobufHero != null) ? _protobufHero.VisualWodId : _helper.HeroModelIds[0].Id; }
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance is max level.
        /// </summary>
        /// <value><c>true</c> if this instance is max level; otherwise, <c>false</c>.</value>
        public bool IsMaxLevel
        {
            // Uses equality, so it is true only when DisplayLevel exactly reaches the number of
            // level entries.
            get { return DisplayLevel == MaxLevel; }
        }

        /// <summary>
        /// Gets the hero experience progress bar parameters.
        /// </summary>
        /// <value>The get hero experience bar parameters.</value>
        public ExperienceProgressBarParameters GetHeroExperienceBarParameters
        {
            get
            {
                // Every read recomputes all four values from the current DisplayLevel and
                // TotalExperience.
                _experienceBarParameters.MaxLevel = IsMaxLevel;
                _experienceBarParameters.CurrentExp = TotalExperience;
                _experienceBarParameters.TotalExpForNextLevel = GetNextLevelExpThreshold();
                _experienceBarParameters.NormalizedToNextLevel = GetPercentToNextLevel();

                return _experienceBarParameters;
            }
        }

        /// <summary>
        /// Gets a value indicating whether last hero was in state other than INITIAL.
        /// </summary>
        /// <value><c>true</c> if hero has been customized; otherwise, <c>false</c>.</value>
        public bool HeroHasBeenCustomized
        {
            // False while no hero is cached, which is the case right after login until the hero
            // update arrives.
            get { return _protobufHero != null && _protobufHero.State != HeroState.INITIAL; }
        }

        public string Name
        {
            get { return (_protobufHero != null) ? _protobufHero.Name : string.Empty; }
        }

        public long HeroId
        {
            get { return (_protobufHero != null) ? _protobufHero.Id : 0; }
        }

        #endregion

        #region Lifecycle methods (Awake / Start)

        public void AwakeSystem()
        {
            // Created empty here so UpdateHeroSkillLevel can search and add without a null check.
            HeroSkills = new List<HeroSkill>(0);
            
            SetupData();
        }

        public void PostAwakeSystem()
        {
            // The skill-name methods dereference this field, so calling them before
            // PostAwakeSystem throws.
            _localizationSystem = Systems.Get<LocalizationSystem>();
        }

        private void OnDestroy()
        {
            // Drops outside subscribers and the handlers SetSystemHelper registered, so no
            // callbacks reach a destroyed object.
            HeroSystemUpdated = null;
            this.Listeners().RemoveAll();
        }

        #endregion
        
        public string GetHeroPortrait(int visualWodId)
        {
            // Only -1 and 0 map to the default visual; other negative ids are passed straight to
            // the helper.
            return _helper.GetHeroPortraitSpriteId((visualWodId == -1 || visualWodId == 0) ? _helper.GetDefaultHeroVisualWodId() : visualWodId);
        }

        public string GetHeroLevelUpSpriteId(int visualWodId)
        {
            return _helper.GetHeroLevelUpSpriteId((visualWodId == -1 || visualWodId == 0) ? _helper.GetDefaultHeroVisualWodId() : visualWodId);
        }

        public string GetDefaultHeroName()
        {
            return _helper.DefaultHeroName;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate id, so metadata ids must be unique and this must
        /// run only once. A skill level whose TargetCharacteristicWodId is not a listed
        /// characteristic makes the indexer below throw.
        /// </summary>
        protected void SetupData()
        {
            MaxLevel = _heroMetadata.HeroLevels.Length;

            for (var i = 0; i < _heroMetadata.HeroSkillLevels.Length; i++)
            {
                _rawHeroSkillLevels.Add(_heroMetadata.HeroSkillLevels[i].Id, _heroMetadata.HeroSkillLevels[i]);
            }

            for (var i = 0; i < _heroMetadata.HeroSkillCharacteristics.Length; i++)
            {
                _heroSkillCharacteristics.Add(_heroMetadata.HeroSkillCharacteristics[i].Id, _heroMetadata.HeroSkillCharacteristics[i]);

                // Every characteristic starts as not owned (-1) and gets an empty level list, so
                // later lookups by characteristic id find a key.
                _playerOwnedHeroSkillLevels.Add(_heroMetadata.HeroSkillCharacteristics[i].Id, -1);
                _heroSkillLevelsByBaseId.Add(_heroMetadata.HeroSkillCharacteristics[i].Id, new List<HeroSkillLevelWod>());
            }

            var skillLevelWods = _rawHeroSkillLevels.Values.ToList();
            for (var i = 0; i < skillLevelWods.Count; i++)
            {
                var levelWod = skillLevelWods[i];
                _heroSkillLevelsByBaseId[levelWod.TargetCharacteristicWodId].Add(levelWod);
            }

            foreach (var heroSkillLevels in _heroSkillLevelsByBaseId.Values)
            {
                // After sorting, list position follows skill level order. For example, levels 3,
                // 1, 2 become 1, 2, 3.
                heroSkillLevels.Sort(CompareLevel);
            }
        }
        
        /// <summary>
        /// Event that will be called when the player opens the feature for the first time.
        /// </summary>
        protected void HeroFirstCustomization()
        {
            // The check goes through the Systems registry rather than this instance. When the hero
            // is not customized, the event carries the default visual id and name.
            if (!Systems.Get<HeroSystem>().HeroHasBeenCustomized)
            {
                EventsManager.SendEvent(new HeroFirstCustomizationEvent().Set(_helper.GetDefaultHeroVisualWodId(), _helper.DefaultHeroName));
            }
        }

        /// <summary>
        /// Handles a hero snapshot: it raises change notifications against the previous snapshot,
        /// caches the new one, updates the level, then always refreshes skill ownership and
        /// notifies HeroSystemUpdated. eventData.HeroSkills must be non-null, because
        /// SetOwnedSkillLevels reads its Count even when Hero is null.
        /// </summary>
        protected void OnHeroUpdatedEvent(HeroUpdatedEvent eventData)
        {
            // We want to check for a change BEFORE we cache the _protobufHero var. Otherwise we're checking for changes against the new value we just got.
            if (_protobufHero != null && eventData.Hero != null)
            {
                // No rename notification is sent when the previous name was null.
                if (_protobufHero.Name != eventData.Hero.Name && _protobufHero.Name != null)
                {
                    EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Notifications.NotificationEvent(_helper.NotificationHeroChangeName.Id, new object[0]));
                }

                // A previous visual id of -1 suppresses the visual-change notification.
                if (_protobufHero.VisualWodId != eventData.Hero.VisualWodId && _protobufHero.VisualWodId != -1)
                {
                    EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Notifications.NotificationEvent(_helper.NotificationHeroChangeVisual.Id, new object[0]));
                }
            }
            
            if (eventData.Hero != null)
            {
                _protobufHero = eventData.Hero;

                // An unknown LevelWodId yields display level 0.
                var levelWod = Array.Find(_heroMetadata.HeroLevels, level => level.Id == _protobufHero.LevelWodId);
                var displayLevel = levelWod != null ? levelWod.Level : 0;
                
                // Then, if the level changed we check for level up.
                if (DisplayLevel != displayLevel)
                {
                    // HandleLevelUp decides whether this is a real level-up or the first level
                    // seen after login.
                    HandleLevelUp(displayLevel);
                }
                
                // A hero still in INITIAL state triggers the first-customization event on every
                // update until its state changes.
                if (_protobufHero.State == HeroState.INITIAL)
                {
                    HeroFirstCustomization();
                }
            }

            // The hero update restores available points from the last known total, even when the
            // event carried no hero.
            AvailableSkillPoints = TotalSkillPoints;
            SetOwnedSkillLevels(eventData.HeroSkills);

            if (HeroSystemUpdated != null)
            {
                HeroSystemUpdated();
            }
        }

        public int GetHeroLevelFromLevelWodId(int levelWodId)
        {
            var currentHeroLevel = Array.Find(_heroMetadata.HeroLevels, level => level.Id == levelWodId);
            return currentHeroLevel != null ? currentHeroLevel.Level : 0;
        }

        /// <summary>
        /// After login the level, the points and the cached hero are cleared and the hero is asked
        /// for, so its answer sets the level without counting as a level-up.
        /// </summary>
        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            // Resetting DisplayLevel to 0 makes HandleLevelUp treat the level from the queried
            // hero as initial, so no level-up dialog opens.
            DisplayLevel = 0;
            AvailableSkillPoints = 0;
            _protobufHero = null;
            EventsManager.SendEvent<HeroQueryEvent>(null);
        }

        protected void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
        {
            // Both stat ids come from the helper, so nothing can be read before SetSystemHelper.
            if (eventData.Stats == null || _helper == null)
            {
                return;
            }

            IValueStat valueStat;
            if (eventData.Stats.TryGetValue(_helper.HeroExpId, out valueStat))
            {
                // A change of a full point or more means the level may have changed, so the hero
                // is queried again. For example, a stored 950 against a new 1010 triggers a query.
                if (Math.Abs(valueStat.Value - TotalExperience) >= ExpEpsilon)
                {
                    EventsManager.SendEvent<HeroQueryEvent>(null);
                }

                // The value is cast to long, so 120.9 is stored as 120.
                TotalExperience = (long)valueStat.Value;
            }

            IValueStat skillPointValueStat;
            if (eventData.Stats.TryGetValue(_helper.HeroSkillPointsId, out skillPointValueStat))
            {
                // Available points are set to the total here as well.
                TotalSkillPoints = (long)skillPointValueStat.Value;
                AvailableSkillPoints = TotalSkillPoints;
            
            }
        }

        /// <summary>
        /// Predicts a level-up from granted XP. For example, at DisplayLevel 3 with level 4
        /// requiring 1000 XP and TotalExperience 950, a grant of 60 gives 1010 ≥ 1000, so a hero
        /// query is sent and TotalExperience becomes 1010. Below the threshold, nothing changes
        /// here and the stats update is awaited.
        /// </summary>
        private void OnCheckHeroXpGrantedEvent(CheckHeroXpGrantedEvent eventData)
        {
            if (Helper != null && eventData != null && eventData.XpGranted > 0)
            {
                // The next level is found by its Level field, not by array index.
                HeroLevelWod nextLevel = Array.Find(this._heroMetadata.HeroLevels, level => level.Level == DisplayLevel + 1);

                if (nextLevel != null && nextLevel.LevelRequirements != null)
                {
                    // The requirement is matched on the helper's experience stat id.
                    var levelRequirement = nextLevel.LevelRequirements.Find(temp => temp.Id == Helper.HeroExpId);
                    if (levelRequirement != null && TotalExperience + eventData.XpGranted >= levelRequirement.Quantity)
                    {
                        EventsManager.SendEvent<HeroQueryEvent>(null);
                        TotalExperience += eventData.XpGranted;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the remaining experience that needs to be earned to reach the next level.
        /// </summary>
        /// <returns>The exp to next level.</returns>
        public double GetExpToNextLevel()
        {
            // Reads index Level + 1, which equals DisplayLevel, and takes the first requirement's
            // Quantity. For example, DisplayLevel 2 reads HeroLevels[2]; with 500 required and 320
            // earned, it returns 180. It returns 0 at max level or when DisplayLevel is 0.
            if (Level >= 0 && Level + 1 < MaxLevel)
            {
                return _heroMetadata.HeroLevels[Level + 1].LevelRequirements[0].Quantity - TotalExperience;
            }
            
            return 0;
        }
        
        /// <summary>
        /// Gets the experience threshold that the player must reach before leveling up.
        /// </summary>
        /// <returns>The next level exp threshold.</returns>
        public double GetNextLevelExpThreshold()
        {
            // Uses the same index and bounds as GetExpToNextLevel, but returns the raw requirement
            // instead of the remainder.
            if (Level >= 0 && Level + 1 < MaxLevel)
            {
                return _heroMetadata.HeroLevels[Level + 1].LevelRequirements[0].Quantity;
            }
            
            return 0;
        }

        /// <summary>
        /// Gets the percent to next level.
        /// </summary>
        /// <returns>The percent to next level.</returns>
        /// <param name="plusExp">Exp on top of the player's current exp.</param>
        public double GetPercentToNextLevel(long plusExp)
        {
            // At max level the bar is full. Otherwise progress is measured from the requirement at
            // HeroLevels[DisplayLevel - 1], or 0 at level 1. For example, with that requirement
            // 200, threshold 500, experience 320 and plusExp 30, (350 - 200) / (500 - 200) = 0.5.
            // The result is clamped to 0..1.
            if (DisplayLevel + 1 > MaxLevel)
            {
                return 1;
            }

            var previousLevelReq = DisplayLevel <= 1 ? 0 : _heroMetadata.HeroLevels[DisplayLevel - 1].LevelRequirements[0].Quantity;
            return Mathf.Clamp((float)((TotalExperience + plusExp - previousLevelReq) / (GetNextLevelExpThreshold() - previousLevelReq)), 0, 1);
        }

        /// <summary>
        /// Gets the percent to next level. [0.0 - 1.0]
        /// </summary>
        /// <returns>The percent to next level.</returns>
        public double GetPercentToNextLevel()
        {
            if (DisplayLevel + 1 > MaxLevel)
            {
                return 1;
            }

            // Exactly zero experience returns 0 without the ratio being computed.
            if (TotalExperience.Equals(0))
            {
                return 0;
            }

            var previousLevelReq = DisplayLevel <= 1 ? 0 : _heroMetadata.HeroLevels[DisplayLevel - 1].LevelRequirements[0].Quantity;
            // The same ratio as the overload above, with no extra experience added.
            return Mathf.Clamp((float)((TotalExperience - previousLevelReq) / (GetNextLevelExpThreshold() - previousLevelReq)), 0, 1.0f);
        }
        
        private void HandleLevelUp(int newLevel)
        {
            // DisplayLevel 0 means no level was known yet, such as after login, so the new level
            // is only recorded.
            var isLevelUp = DisplayLevel != 0;

            DisplayLevel = newLevel;
            
            if(isLevelUp)
            {

                // Opens the level-up dialog; its callback, OnLevelUpSpendPoints, opens the hero
                // screen on the skills tab.
                EventsManager.SendEvent<OpenDialog>(new OpenDialog().Set(
                        _helper.LevelUpDialog.AssetName,
                        new DialogParameters(OnLevelUpSpendPoints),
                        false
                    )
                );

                EventsManager.SendEvent(new HeroLevelUpEvent().Set(newLevel));
            }
        }

        private void OnLevelUpSpendPoints()
        {
            EventsManager.SendEvent<OpenScreenWithTabs>(new OpenScreenWithTabs().Set(
                _helper.HeroScreen.AssetName,
                new HeroScreenParameters().Set(_helper.HeroSkillsTab.AssetName),
                -1
            ));
        }

        public string GetSkillLevelName(int skillLevelId)
        {
            // TryGetValue overwrites this instance; the method returns null when either the level
            // id or its characteristic is unknown.
            HeroSkillLevelWod wod = new HeroSkillLevelWod();
            
            if (_rawHeroSkillLevels.TryGetValue(skillLevelId, out wod))
            {
                HeroSkillCharacteristicWod charWod = new HeroSkillCharacteristicWod();
                
                if (_heroSkillCharacteristics.TryGetValue(wod.TargetCharacteristicWodId, out charWod))
                {
                    // The display key is the characteristic name formatted with the Name affix,
                    // then localized.
                    return _localizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(charWod.Name));
                }
            }

            return null;
        }
        
        public string GetSkillCharacteristicName(int skillCharacteristicId)
        {
            HeroSkillCharacteristicWod charWod = new HeroSkillCharacteristicWod();
                
            if (_heroSkillCharacteristics.TryGetValue(skillCharacteristicId, out charWod))
            {
                return _localizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(charWod.Name));
            }

            return null;
        }

        public string GetSkillAbilityNamesString(int skillLevelId)
        {
            HeroSkillLevelWod wod;
            
            if (_rawHeroSkillLevels.TryGetValue(skillLevelId, out wod))
            {
                // Returns the localized name of the first ability that resolves to a
                // StatModifierWod. Later abilities are ignored, and an empty string means none
                // matched or the id is unknown.
                for (var i = 0; i < wod.Abilities.Count; i++)
                {
                    var unitDebtTooltipsSystem = Systems.Get<StatsSystem>();
                    
                    IItemWod stat =  unitDebtTooltipsSystem.GetStatWodById(wod.Abilities[i].Id);
                    StatModifierWod statModifier = stat as StatModifierWod;
                    if (statModifier != null)
                    {
                        return _localizationSystem.Text(Systems.Get<IAffixesHolder>().Affixes.HeroSkillName.Format(statModifier.Name));
                    }
                }
            }
            
            return String.Empty;
        }

        public string GetSkillAbilityBonusesString(int skillLevelId, string section = null)
        {
            HeroSkillLevelWod wod;
            
            if (_rawHeroSkillLevels.TryGetValue(skillLevelId, out wod))
            {
                for (var i = 0; i < wod.Abilities.Count; i++)
                {
                    // Like the name lookup, only the first ability with a known stat modifier is
                    // formatted, using its Quantity and the optional section.
                    var statModifier = Systems.Get<MillenniumStatsSystem>().GetStatModifier(wod.Abilities[i].Id);
                    if (statModifier != null)
                    {
                        return Systems.Get<MillenniumStatsSystem>().StatFormattingHelper.Text(wod.Abilities[i].Quantity, statModifier, section);
                    }
                }
            }
            
            return String.Empty;
        }

        public List<int> GetHeroSkillsIds()
        {
            var unlockedSkillIds = new List<int>();
            
            // Returns owned level wod ids, not characteristic ids, and skips the -1 entries.
            foreach (var wodId in _playerOwnedHeroSkillLevels.Keys)
            {
                if (_playerOwnedHeroSkillLevels[wodId] != -1)
                {
                    unlockedSkillIds.Add(_playerOwnedHeroSkillLevels[wodId]);
                }
            }

            return unlockedSkillIds;
        }

        /// <summary>
        /// Sets the system helper. This should be called by the controller that receives the info.
        /// </summary>
        /// <param name="helper">System helper.</param>
        public void SetSystemHelper(HeroSystemHelper helper)
        {
            // RemoveAll runs before the handlers are added, so repeated calls replace the
            // registrations instead of adding duplicates.
            _helper = helper;
            
            this.Listeners()
                .RemoveAll()
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                .Add<HeroUpdatedEvent>(OnHeroUpdatedEvent)
                .Add<StatsUpdatedEvent>(OnStatsUpdatedEvent)
                .Add<CheckHeroXpGrantedEvent>(OnCheckHeroXpGrantedEvent);
        }

        public void OpenRenameDialog()
        {
            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            // One rename item is used from inventory if any is held; otherwise one is bought and
            // used.
            var hasConsumable = Systems.Get<InventorySystem>().GetConsumableCountById(_helper.HeroRenameConsumableWodId.Id) > 0;
            
            if (hasConsumable)
            {
                consumablesSystem.UseConsumableFromInventory(_helper.HeroRenameConsumableWodId.Id, 1);
            }
            else
            {
                consumablesSystem.BuyAndUseConsumable(_helper.HeroRenameConsumableWodId.Id, 1);
            }
        }

        public List<object> GetHeroSkillInformationTableEntries()
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();
            var affixesSystem = Systems.Get<IAffixesHolder>();
            var heroSkills = _heroMetadata.HeroSkillCharacteristics;
            List<object> informationTableEntryParameterList = new List<object>();
            // Builds one entry per characteristic, in metadata order, each with a localized
            // heading and summary and no third value.
            for (var i = 0; i < heroSkills.Length; i++)
            {
                var heading = localizationSystem.Text(affixesSystem.Affixes.Name.Format(heroSkills[i].Name));
                var summary = localizationSystem.Text(affixesSystem.Affixes.Description.Format(heroSkills[i].Name));

                informationTableEntryParameterList.Add(new InformationDialogTableEntryParameters().Set(heading, summary, null));
            }

            return informationTableEntryParameterList;
        }

        /// <summary>
        /// Ownership is rebuilt from scratch, so any characteristic missing from newSkills ends as
        /// -1. Characteristic ids absent from the metadata are added as new keys.
        /// </summary>
        private void SetOwnedSkillLevels(List<HeroSkill> newSkills)
        {
            // First reset all skill statuses
            var keys = _playerOwnedHeroSkillLevels.Keys.ToList();
            for (var i = 0; i < keys.Count; i++)
            {
                _playerOwnedHeroSkillLevels[keys[i]] = -1;
            }

            // Then activate the skills the player has learned
            for (var i = 0; i < newSkills.Count; i++)
            {
                var sk = newSkills[i];
                
                if (_playerOwnedHeroSkillLevels.ContainsKey(sk.CharacteristicWodId))
                {
                    _playerOwnedHeroSkillLevels[sk.CharacteristicWodId] = sk.LevelWodId;
                }
                else
                {
                    _playerOwnedHeroSkillLevels.Add(sk.CharacteristicWodId, sk.LevelWodId);
                }
            }
        }

        public bool HasPlayerSpentHeroPoints()
        {
            bool result = false;
            
            // Returns true as soon as any characteristic has an owned level, and false when all
            // entries are -1 or there are none.
            foreach (var key in _playerOwnedHeroSkillLevels.Values)
            {
                if (key != -1)
                {
                    result = true;
                    break;
                }
            }
            
            return result;
        }

        public HeroSkillCharacteristicWod GetSkillCharacteristicWodById(int charId)
        {
            // Returns null for unknown characteristic ids instead of throwing.
            return _heroSkillCharacteristics.ContainsKey(charId) ? _heroSkillCharacteristics[charId] : null;
        }
        
        public HeroSkillLevelWod GetSkillLevelWodById(int charId)
        {
            // Keyed by skill level wod id; returns null when the id is absent.
            return _rawHeroSkillLevels.ContainsKey(charId) ? _rawHeroSkillLevels[charId] : null;
        }

        public List<HeroSkillLevelWod> GetHeroSkillLevelListFromBaseId(int charId)
        {
            return _heroSkillLevelsByBaseId.ContainsKey(charId) ? _heroSkillLevelsByBaseId[charId] : null;
        }

        public HeroSkillLevelWod GetPlayerOwnedSkillLevelWodByBaseSkillId(int charId)
        {
            // When nothing is owned, the stored -1 is passed on and yields null unless a level wod
            // has that id.
            if (_playerOwnedHeroSkillLevels.ContainsKey(charId))
            {
                return GetSkillLevelWodById(_playerOwnedHeroSkillLevels[charId]);
            }

            return null;
        }
        
        private int CompareLevel(HeroSkillLevelWod levelWod1, HeroSkillLevelWod levelWod2)
        {
            // Orders by ascending Level. List.Sort is not stable, so entries with equal Level can
            // end up in either order.
            return levelWod1.Level == levelWod2.Level ? 0 : (levelWod1.Level > levelWod2.Level ? 1 : -1);
        }

        /// <summary>
        /// Accepts either a skill level id or a characteristic id, checking level ids first, and
        /// throws when neither resolves. The state comes from how many required target levels are
        /// obtained: all gives LIT (including zero requirements, since 0 ≥ 0), some gives PARTIAL,
        /// and none gives UNLIT. For example, 2 of 3 obtained gives PARTIAL.
        /// </summary>
        public SkillTreeLineState GetSkillLineState(int charId)
        {
            HeroSkillCharacteristicWod charWod;

            var levelWod = GetSkillLevelWodById(charId);
            
            if (levelWod != null)
            {
                charWod = GetSkillCharacteristicWodById(levelWod.TargetCharacteristicWodId);
            }
            else
            {
                charWod = GetSkillCharacteristicWodById(charId);
            }

            if (charWod == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            var elementsRequired = charWod.ElementsRequired;
            var connectionCount = 0;

            for (int i = 0; i < elementsRequired.Count; i++)
            {
                var skillConnectorRequirment = elementsRequired[i];
                if (IsSkillLevelObtained(skillConnectorRequirment.TargetWodId))
                {
                    connectionCount++;
                }
            }

            if (connectionCount >= elementsRequired.Count)
            {
                return SkillTreeLineState.LIT;
            }

            if (connectionCount > 0)
            {
                return SkillTreeLineState.PARTIAL;
            }
            
            return SkillTreeLineState.UNLIT;
        }

        public SkillTreeLineState GetSkillLineState(int skillId, int lineId)
        {
            HeroSkillCharacteristicWod charWod;
            
            var levelWod = GetSkillLevelWodById(skillId);
            var activeLine = false;
            
            if (levelWod != null)
            {
                charWod = GetSkillCharacteristicWodById(levelWod.TargetCharacteristicWodId);
            }
            else
            {
                charWod = GetSkillCharacteristicWodById(skillId);
            }
            
            if (charWod == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            
            var elementsRequired = charWod.ElementsRequired;
            var connectionCount = 0;

            for (int i = 0; i < elementsRequired.Count; i++)
            {
                var skillConnectorRequirment = elementsRequired[i];
                if (IsSkillLevelObtained(skillConnectorRequirment.TargetWodId))
                {
                    if (skillConnectorRequirment.ConnectorLineWodId == lineId)
                    {
                        activeLine = true;
                    }
                    connectionCount++;
                }
            }
            
            if (connectionCount >= elementsRequired.Count)
            {
                return SkillTreeLineState.LIT;
            }
            
            if(connectionCount > 0 && activeLine)
            {
                return SkillTreeLineState.PARTIAL;
            }
            
            return SkillTreeLineState.UNLIT;
        }

        /// <summary>
        /// A level counts as obtained when the owned level of the same characteristic sits at or
        /// after it in the sorted list. For example, with levels [L1, L2, L3] and L2 owned,
        /// querying L1 gives index 1 ≥ 0, so true; querying L3 gives 1 ≥ 2, so false.
        /// </summary>
        public bool IsSkillLevelObtained(int queryLevelId)
        {
            //Verify that player has at least Node Level Requirements
            HeroSkillLevelWod queryLevelWod = _rawHeroSkillLevels.ContainsKey(queryLevelId) ? _rawHeroSkillLevels[queryLevelId] : null;
            if (queryLevelWod == null)
            {
                return false;
            }

            //Player doesn't have that skill
            int playerOwnedLevelId = _playerOwnedHeroSkillLevels.ContainsKey(queryLevelWod.TargetCharacteristicWodId) ? _playerOwnedHeroSkillLevels[queryLevelWod.TargetCharacteristicWodId] : -1;
            if (playerOwnedLevelId == -1)
            {
                return false;
            }

            HeroSkillLevelWod playerOwnedLevelWod = _rawHeroSkillLevels.ContainsKey(playerOwnedLevelId) ? _rawHeroSkillLevels[playerOwnedLevelId] : null;
            if (playerOwnedLevelWod == null)
            {
                return false;
            }
            
            // The indexer cannot miss here, because SetupData already required every level's
            // characteristic to be a key.
            List<HeroSkillLevelWod> levelsForSkillCharacteristic = _heroSkillLevelsByBaseId[queryLevelWod.TargetCharacteristicWodId];
            
            int playerOwnedSkillLevelIndex = levelsForSkillCharacteristic.IndexOf(playerOwnedLevelWod);
            int queryLevelIndex = levelsForSkillCharacteristic.IndexOf(queryLevelWod);
            
            return playerOwnedSkillLevelIndex >= queryLevelIndex;
        }

        public void UpdateHeroSkillLevel(HeroSkill newSkill)
        {
            // HeroSkills is kept apart from the ownership table. A matching entry is updated in
            // place; otherwise a copy of newSkill is added.
            var existingSkill = HeroSkills.Find(x => x.CharacteristicWodId == newSkill.CharacteristicWodId);

            if (existingSkill != null)
            {
                existingSkill.LevelWodId = newSkill.LevelWodId;
            }
            else
            {
                HeroSkills.Add(new HeroSkill {CharacteristicWodId = newSkill.CharacteristicWodId, LevelWodId = newSkill.LevelWodId});
            }
        }

        public void UpdateHeroSkills(List<HeroSkill> heroSkills)
        {
            // The caller's list is stored as is, so later UpdateHeroSkillLevel calls modify that
            // same list.
            HeroSkills = heroSkills;
        }

        public void ResetHeroSkills()
        {
            // Replaces the list rather than clearing it, so any list passed to UpdateHeroSkills
            // keeps its contents.
            HeroSkills = new List<HeroSkill>();
        }

    }
}
