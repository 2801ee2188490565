/*
 * Displays one piece of equipment: name, might value, level text, icon, and core and bonus stat
 * lists compared against the player's equipment in the same slot. When Model.HasBackground is set,
 * it also shows equipped and selected backgrounds and a select button. InitializeData caches the
 * systems, fills slot parameters, computes stats and spawns the slots. It skips the stat lists
 * when HasStats is false and the background group when HasBackground is false, and later methods
 * check the same flags before touching those slots. A HeroEquipmentUpdatedEvent refreshes equip
 * marks, stats and background, and ApplyParameters refreshes everything from a new Model. Because
 * _craftingSystem is cached in InitializeData, that method must run first.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Data;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public sealed class CraftingEquipmentEntry : ListEntry<CraftingEquipmentEntryParameters>, IDynamicListEntry
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent Name;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent ValueLevel;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent Level;

        [SerializeField, SlotConstrain(typeof(CraftingEquipmentImage))]
        private SlotContent Icon;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent CoreStats;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent BonusStats;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent EquippedBackground;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent EquippedMark;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent EquippedMarkBack;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent Background;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent SelectButton;

        /// <summary>
        /// Used when the entry is equipped but not selected; a selection uses _selectColorReference
        /// instead.
        /// </summary>
        [SerializeField] private ColorReference _equipedColorReference;
        [SerializeField] private ColorReference _selectColorReference;
        
        /// <summary>
        /// Format keys: the level key receives the equipment record's Level, and the value key
        /// receives MightValue as a quantity string.
        /// </summary>
        [SerializeField] LocalizationKey _craftingEquipmentEntryLevelLocKey;
        [SerializeField] LocalizationKey _craftingEquipmentEntryValueLocKey;

        /// <summary>
        /// Set only in InitializeData. LevelText, IsEquipped, ApplyStatsChanges and ApplyParameters
        /// all read it.
        /// </summary>
        private CraftingSystem _craftingSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        private StatFormattingHelper _formattingHelper;


        /// <summary>
        /// Lazily filled cache behind Rect.
        /// </summary>
        private RectTransform _currentRect;

        protected override IPromise InitializeData()
        {
            _craftingSystem = Systems.Get<CraftingSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _formattingHelper = Systems.Get<MillenniumStatsSystem>().StatFormattingHelper;
            Name.Parameters.Text = _craftingSystem.GetEquipmentNameByLevelAndQuality(Model.Equipment.EquipmentSpec.LevelWodId, Model.Equipment.EquipmentSpec.Quality);
            ValueLevel.Parameters.Text = ValueText;
            Level.Parameters.Text = LevelText;
            // Runs before the stat lists are spawned, so their EntriesParameters are already
            // filled when SpawnContentInLayout receives them.
            ApplyStatsChanges();
            SelectButton.Parameters.Action = OnSelectClick;

            var imageParams = new CraftingItemAndQualityParameters
            {
                ItemId = Model.Equipment.EquipmentSpec.LevelWodId,
                Quality = Model.Equipment.EquipmentSpec.Quality,
                IsMasterCraft = Model.Equipment.IsWarForged
            };

            // Slots spawn in this order. Conditional slots resolve immediately when their flag is
            // off, so those widgets are never created.
            return Promise.Sequence
            (
                () => SpawnContentInLayout(Name, Name.Parameters),
                () => SpawnContentInLayout(ValueLevel, ValueLevel.Parameters),
                () => SpawnContentInLayout(Level, Level.Parameters),
                () => SpawnContentInLayout(Icon, imageParams),
                () => Model.HasStats ? SpawnContentInLayout(CoreStats, CoreStats.Parameters) : Promise.Resolved(),
                () => Model.HasStats ? SpawnContentInLayout(BonusStats, BonusStats.Parameters) : Promise.Resolved(),
                () => Model.HasBackground ? SpawnContentInLayout(EquippedBackground, EquippedBackground.Parameters) : Promise.Resolved(),
                () => Model.HasBackground ? SpawnContentInLayout(EquippedMarkBack, EquippedMarkBack.Parameters) : Promise.Resolved(),
                () => Model.HasBackground ? SpawnContentInLayout(EquippedMark, EquippedMark.Parameters) : Promise.Resolved(),
                () => Model.HasBackground ? SpawnContentInLayout(Background, Background.Parameters) : Promise.Resolved(),
                () => Model.HasBackground ? SpawnContentInLayout(SelectButton, SelectButton.Parameters) : Promise.Resolved());
        }

        private string LevelText
        {
            get
            {
                // Looks up the equipment record by LevelWodId, the same id used for the name and
                // icon, and formats that record's Level.
                var equipmentDataItem = _craftingSystem.GetEquipmentById(Model.Equipment.EquipmentSpec.LevelWodId);
                return _localizationSystem.Text(_craftingEquipmentEntryLevelLocKey, equipmentDataItem.Level);
            }
        }

        private string ValueText
        {
            get
            {
                return _localizationSystem.Text(_craftingEquipmentEntryValueLocKey, Model.Equipment.MightValue.ToQuantityString());
            }
        }

        private void OnSelectClick()
        {
            RaiseSelected();
        }

        protected override void UpdateState()
        {
            base.UpdateState();
            UpdateSelectedBackground();
        }

        /// <summary>
        /// With a background, the highlight shows when the entry is equipped or selected, and
        /// selection wins for color. Equipped and selected gives the select color; equipped only
        /// gives the equipped color; neither hides it.
        /// </summary>
        private void UpdateSelectedBackground()
        {
            if (Model.HasBackground)
            {
                EquippedBackground.As<ImageWidget>().Visible = IsEquipped || IsSelected;
                EquippedBackground.As<ImageWidget>().SetColor(IsSelected ? _selectColorReference : _equipedColorReference);
            }
        }

        /// <summary>
        /// Builds both stat lists from this item's stats (current values) and the compared item's
        /// stats (compare values), then pushes them to any list widgets that exist.
        /// </summary>
        private void ApplyStatsChanges()
        {
            if (Model.HasStats)
            {
                var playerEquipmentInSlot = _craftingSystem.GetPlayerCompareToEquipment(Model.Equipment);
                // When the player's item in this slot is this same item, it is compared against
                // nothing rather than against itself.
                playerEquipmentInSlot = playerEquipmentInSlot?.Id == Model.Equipment.Id ? null : playerEquipmentInSlot;

                _craftingSystem.GetCompareEquipmentStats(playerEquipmentInSlot, out var compareCoreStats, out var compareBonusStats);
                _craftingSystem.GetEquipmentStats(Model.Equipment, out var equipmentCoreStats, out var equipmentBonusStats);
                
                // In case, decreased by boost, display the stat difference properly (returning to unboosted)
                foreach (var item in compareBonusStats)
                {
                    if (!equipmentBonusStats.ContainsKey(item.Key))
                    {
                        equipmentBonusStats[item.Key] = new EquipmentStatData(item.Key, double.NaN);
                    }
                }

                // In case, increased by boost, display the stat difference properly (removing boost)
                foreach (var item in compareCoreStats)
                {
                    if (!equipmentCoreStats.ContainsKey(item.Key))
                    {
                        if (!equipmentBonusStats.ContainsKey(item.Key))
                        {
                            equipmentBonusStats[item.Key] = new EquipmentStatData(item.Key, double.NaN);
                        }
                        var compareValue = compareBonusStats.ContainsKey(item.Key) ? compareBonusStats[item.Key] : _formattingHelper.GetInitValue(item.Key); 
                        compareBonusStats[item.Key] = _formattingHelper.Combine(compareValue, item.Value, item.Key);
                    }
                }

                CoreStats.Parameters.EntriesParameters = GetStatParameters(compareCoreStats, equipmentCoreStats);
                BonusStats.Parameters.EntriesParameters = GetStatParameters(compareBonusStats, equipmentBonusStats);
                
                // Rows whose CurrentValue is NaN, meaning stats only the compared item has, sort
                // after rows with a value. Within each group the comparer returns 0, and List.Sort
                // is not stable, so order inside a group is not guaranteed to be kept.
                BonusStats.Parameters.EntriesParameters.Sort((entry1, entry2) =>
                {
                    double value1 = ((CraftingEquipmentStatEntryParameters)entry1).CurrentValue;
                    double value2 = ((CraftingEquipmentStatEntryParameters)entry2).CurrentValue;

                    if (double.IsNaN(value1) && double.IsNaN(value2) || !double.IsNaN(value1) && !double.IsNaN(value2))
                    {
                        return 0;
                    }
                    
                    return double.IsNaN(value1) ? 1 : -1;
                });
                

                // As<EntryList>() is null-checked so a call that happens when the list widget is
                // not present only updates the parameters.
                if (CoreStats.As<EntryList>() != null)
                {
                    CoreStats.As<EntryList>().UpdateData(CoreStats.Parameters);
                }

                if (BonusStats.As<EntryList>() != null)
                {
                    BonusStats.As<EntryList>().UpdateData(BonusStats.Parameters);
                }
            }
        }

        /// <summary>
        /// Queried from the crafting system on every read instead of being cached, so it reflects
        /// the latest equipment.
        /// </summary>
        private bool IsEquipped => _craftingSystem.IsEquipmentEquipped(Model.Equipment.Id);

        /// <summary>
        /// Runs after spawning. Equip marks are set here, and sliced image types are applied only
        /// when the background slots were spawned.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            SetEquipState(IsEquipped);

            if (Model.HasBackground)
            {
                Background.As<ImageWidget>().SetType(Image.Type.Sliced, true);
                EquippedBackground.As<ImageWidget>().SetType(Image.Type.Sliced, true);
            }
        }

        /// <summary>
        /// Emits one row per stat of this item, in dictionary order. CompareValue is NaN when the
        /// compared item lacks the stat. For example, stat 7 at 12 against a compared 9 gives
        /// CurrentValue 12 and CompareValue 9.
        /// </summary>
        private static List<object> GetStatParameters(Dictionary<int, double> compareEquipmentStats, Dictionary<int, EquipmentStatData> stats)
        {
            var result = new List<object>();
            
            foreach (var stat in stats.Values)
            {
                var cmpStatValue = compareEquipmentStats.ContainsKey(stat.StatId) ? compareEquipmentStats[stat.StatId] : double.NaN;
                
                result.Add(new CraftingEquipmentStatEntryParameters()
                {
                    StatId = stat.StatId,
                    CurrentValue = stat.StatValue,
                    CompareValue = cmpStatValue,
                    IsBonusStat = stat.IsBoosted
                });
            }

            return result;
        }


        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<HeroEquipmentUpdatedEvent>(OnHeroEquipmentUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll clears every listener registered through this.Listeners(), not only the
            // equipment event handler.
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Equip state is set before the background update. SetEquipState shows EquippedBackground
        /// for equipped items, and UpdateSelectedBackground then corrects its visibility and color
        /// for selection.
        /// </summary>
        private void OnHeroEquipmentUpdatedEvent(HeroEquipmentUpdatedEvent eventData)
        {
            SetEquipState(IsEquipped);
            ApplyStatsChanges();
            UpdateSelectedBackground();
        }

        /// <summary>
        /// The equipped background and both mark images are always toggled together, and only when
        /// the background group exists.
        /// </summary>
        private void SetEquipState(bool state)
        {
            if (Model.HasBackground)
            {
                EquippedBackground.As<Widget>().Visible = state;
                EquippedMark.As<Widget>().Visible = state;
                EquippedMarkBack.As<Widget>().Visible = state;
            }
        }

        /// <summary>
        /// Needs the systems cached by InitializeData, and calls the spawned widgets directly
        /// through As&lt;&gt;.
        /// </summary>
        public override void ApplyParameters(CraftingEquipmentEntryParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;
            ApplyStatsChanges();
            SetEquipState(IsEquipped);

            Name.As<LabelWidget>().SetText(_craftingSystem.GetEquipmentNameByLevelAndQuality(Model.Equipment.EquipmentSpec.LevelWodId, Model.Equipment.EquipmentSpec.Quality));
            ValueLevel.As<LabelWidget>().SetText(ValueText);
            Level.As<LabelWidget>().SetText(LevelText);
            var imageParams = new CraftingItemAndQualityParameters
            {
                ItemId = Model.Equipment.EquipmentSpec.LevelWodId,
                Quality = Model.Equipment.EquipmentSpec.Quality,
                IsMasterCraft = Model.Equipment.IsWarForged
            };
            Icon.As<CraftingEquipmentImage>().ApplyParameters(imageParams);
            UpdateSelectedBackground();
        }

        /// <summary>
        /// The RectTransform is fetched with GetComponent on first access and reused on later
        /// reads.
        /// </summary>
        public RectTransform Rect
        {
            get
            {
                if (_currentRect == null)
                {
                    _currentRect = GetComponent<RectTransform>();
                }

                return _currentRect;
            }
        }
    }
}
