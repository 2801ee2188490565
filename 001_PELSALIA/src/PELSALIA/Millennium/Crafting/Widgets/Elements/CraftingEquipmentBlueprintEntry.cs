/*
 * Shows one craftable equipment blueprint in a list. From Model.ItemId it looks up the equipment
 * level and the materials currently fitted to it, then fills the name, material entries, cost
 * requirements, core stats with comparison values, manufacturing time, quality colour and an
 * old-version marker. InitializeData prepares all slot parameters and spawns the slots once.
 * ApplyParameters later rebinds those same spawned widgets to another item. The material list,
 * costs and time are all computed from LatestFittedMaterials, which crafting inventory events
 * refetch; stats events recompute only the time.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class CraftingEquipmentBlueprintEntry : ListEntry<CraftingItemAndQualityParameters>, IDynamicListEntry
    {
        /// <summary>
        /// Wraps the formatted time before it is passed to the localized text. The label has
        /// RichText enabled, so the tag is rendered rather than shown.
        /// </summary>
        [SerializeField]
        private string _colorFormat = "<color=\"white\">{0}</color>";

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent Name;
        
        [SerializeField, SlotConstrain(typeof(RequirementListWidget))]
        private RequirementListSlotContent CostRequirement;

        [SerializeField, SlotConstrain(typeof(CraftingEquipmentImage))]
        private SlotContent Image;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent Materials;
        
        [SerializeField, SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent CoreStats;
        
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent ManufactureButton;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent ManufacturingTime;
        
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent QualityBackground;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent OldVersion;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent OldVersionBackground;

        [SerializeField]
        private LocalizationKey _craftingManufactureTimeLocKey;
        
        /// <summary>
        /// Assigned in InitializeData. ApplyParameters and every refresh depend on it, so
        /// InitializeData must run first.
        /// </summary>
        private CraftingSystem _craftingSystem;
        
        private CraftingEquipmentLevelWod _equipmentLevel;

        /// <summary>
        /// Holds one fitted material id per blueprint material, in the same order as
        /// _equipmentLevel.MaterialCosts. It is refetched on item change and on crafting inventory
        /// events.
        /// </summary>
        private List<int> LatestFittedMaterials { get; set; }

        /// <summary>
        /// A single instance reused for the image slot. Its Quality is always 0 here, unlike
        /// Model.Quality, which drives the background colour and the stats.
        /// </summary>
        private CraftingItemAndQualityParameters _imageParameters;
        
        /// <summary>
        /// Backing cache for Rect, filled on first access.
        /// </summary>
        private RectTransform _current;

        private RequirementListParameters CreateRequirementParams(List<int> fittedMaterials)
        {
            // Lists costs only, with no other requirements and no title. Costs depend on both the
            // equipment level and the fitted materials, so this is rebuilt whenever either
            // changes.
            RequirementListParameters result = new RequirementListParameters()
            {
                Requirements = null,
                Costs = _craftingSystem.GetCostsRequirements(_equipmentLevel.Id, fittedMaterials),
                StatusUpdatedCallback = StatusUpdatedCallback,
                QueueTaskType = string.Empty,
                SpawnTitle = false
            };

            return result;
        }
        
        private void StatusUpdatedCallback()
        {
            // Called back by the requirement widget. It rebuilds from the latest fitted materials,
            // so the costs match the current fitting rather than the one captured when the
            // parameters were first made.
            CostRequirement.Parameters = CreateRequirementParams(LatestFittedMaterials);
            CostRequirement.As<RequirementListWidget>().ApplyParameters(CostRequirement.Parameters);
        }

        protected override IPromise InitializeData()
        {
            _craftingSystem = Systems.Get<CraftingSystem>();
            
            int itemId = Model.ItemId;
            // Fetched before any parameter below, because the material costs, time, stats and
            // old-version check all read it.
            _equipmentLevel = _craftingSystem.GetEquipmentById(itemId);

            Name.Parameters.Text = _craftingSystem.GetBlueprintEquipmentNameByLevel(itemId);
                
            LatestFittedMaterials = _craftingSystem.GetFittedMaterialsForEquipmentLevel(Model.ItemId);
            CostRequirement.Parameters = CreateRequirementParams(LatestFittedMaterials);
                
            Materials.Parameters.EntriesParameters = GetMaterialsParameters(_equipmentLevel.MaterialCosts, LatestFittedMaterials);

            // The time string fills the {0} of _colorFormat. That coloured text is then the single
            // argument of the localized manufacturing time key.
            string color = string.Format(_colorFormat, _craftingSystem.GetManufacturingTimeSeconds(_equipmentLevel.Id, LatestFittedMaterials).ToTimeString());
            ManufacturingTime.Parameters.Text = Systems.Get<LocalizationSystem>().Text(_craftingManufactureTimeLocKey, color);
            _imageParameters = new CraftingItemAndQualityParameters()
            {
                ItemId = itemId,
                Quality = 0
            };

            QualityBackground.Parameters.ImageType = UnityEngine.UI.Image.Type.Filled;
            QualityBackground.Parameters.FillCenter = true;

            QualityBackground.Parameters.Color = _craftingSystem.GetQualityColorConfig(Model.Quality).Fill;
            
            ManufacturingTime.Parameters.RichText = true;
            CoreStats.Parameters.EntriesParameters = GetCoreStatsParameters();
            ManufactureButton.Parameters.Action = OnManufactureClicked;

            OldVersionBackground.Parameters.ImageType = UnityEngine.UI.Image.Type.Filled;
            OldVersionBackground.Parameters.FillCenter = true;
            
            // Factories are passed rather than promises already started, so Promise.Sequence runs
            // each spawn in the listed order, beginning with the image.
            return Promise.Sequence(
                () => SpawnContentInLayout(Image, _imageParameters),
                () => SpawnContentInLayout(Name, Name.Parameters),
                () => SpawnContentInLayout(Materials, Materials.Parameters),
                () => SpawnContentInLayout(CostRequirement, CostRequirement.Parameters),
                () => SpawnContentInLayout(CoreStats, CoreStats.Parameters),
                () => SpawnContentInLayout(ManufacturingTime, ManufacturingTime.Parameters),
                () => SpawnContentInLayout(ManufactureButton, ManufactureButton.Parameters),
                () => SpawnContentInLayout(QualityBackground, QualityBackground.Parameters),
                () => SpawnContentInLayout(OldVersionBackground, OldVersionBackground.Parameters),
                () => SpawnContentInLayout(OldVersion, OldVersion.Parameters)
            );
        }

        private void OnManufactureClicked()
        {
            // Does nothing when the model has no action; otherwise it hands the item id to that
            // action.
            if (Model.Action != null)
                Model.Action(Model.ItemId);
        }

        private List<object> GetCoreStatsParameters()
        {
            List<object> result = new List<object>();
            // Stats are taken at Model.Quality. The comparison comes from the player's equipment
            // chosen for the same characteristic.
            Dictionary<int, double> statsDic = _craftingSystem.GetEquipmentStatsByEquipmentLevelIdAndQuality(_equipmentLevel.Id, Model.Quality);
            Dictionary<int, double> compareStats =
                _craftingSystem.GetCompareEquipmentStats(_craftingSystem.GetPlayerCompareToEquipment(_equipmentLevel.CharacteristicWodId));

            // Only stat ids from the blueprint produce entries, and a missing comparison becomes
            // NaN. For example, stats {3: 120} with comparison {} give StatId 3, CurrentValue 120,
            // CompareValue NaN. Stats found only in the comparison are dropped.
            foreach (int key in statsDic.Keys)
            {
                double compareValue = compareStats.ContainsKey(key) ? compareStats[key] : double.NaN;
                
                result.Add(new CraftingEquipmentStatEntryParameters()
                {
                    StatId = key, 
                    CurrentValue = statsDic[key], 
                    CompareValue = compareValue
                });
            }

            return result;
        }

        private List<object> GetMaterialsParameters(List<QuantityItemWod> blueprintMaterials, List<int> fittedMaterials)
        {
            List<object> result = new List<object>();

            // Pairs blueprint materials with fitted materials by position, so fittedMaterials
            // needs at least as many entries. For example, costs [A, B] with fitted [7, 9] give
            // entries (7, A.Id, 0) and (9, B.Id, 1).
            for (int i = 0; i < blueprintMaterials.Count; ++i)
            {
                QuantityItemWod materialIdAmount = blueprintMaterials[i];
                int currentFittedMaterial = fittedMaterials[i];

                result.Add(new CraftingEquipmentBlueprintMaterialEntryParameters()
                {
                    ChoosedMaterialQualityId = currentFittedMaterial, 
                    MaterialCharacteristicId = materialIdAmount.Id, 
                    Index = i
                });
            }

            return result;
        }

        public override void ApplyParameters(CraftingItemAndQualityParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;

            // Updates the spawned widgets in place. Order matters, because RefreshMaterialsUsage
            // and GetCoreStatsParameters read _equipmentLevel and LatestFittedMaterials, which are
            // set just before them.
            _equipmentLevel = _craftingSystem.GetEquipmentById(Model.ItemId);
            Name.Parameters.Text = _craftingSystem.GetBlueprintEquipmentNameByLevel(Model.ItemId);
            
            Name.As<LabelWidget>().ApplyParameters(Name.Parameters);

            LatestFittedMaterials = _craftingSystem.GetFittedMaterialsForEquipmentLevel(Model.ItemId);

            RefreshMaterialsUsage();
            CoreStats.Parameters.EntriesParameters = GetCoreStatsParameters();
            
            CoreStats.As<EntryList>().UpdateData(CoreStats.Parameters);
            QualityBackground.As<ImageWidget>().SetColor(_craftingSystem.GetQualityColorConfig(Model.Quality).Fill);

            _imageParameters.ItemId = Model.ItemId;
            _imageParameters.Quality = 0;
            Image.As<CraftingEquipmentImage>().ApplyParameters(_imageParameters);
            
            
            // Recomputed because a reused entry may now show a different level.
            UpdateOldVersion();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // Both subscriptions are cleared together by RemoveAll in RemoveListeners.
            this.Listeners()
                .Add<CraftingInventoryUpdatedEvent>(OnInventoryUpdated)
                .Add<StatsUpdatedEvent>(OnStatsUpdatedEvent);
        }

        private void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
        {
            // On a stats change only the time is refreshed; fitted materials and costs are left as
            // they are.
            UpdateManufacturingTime();
        }

        private void UpdateManufacturingTime()
        {
            string color = string.Format(_colorFormat, _craftingSystem.GetManufacturingTimeSeconds(_equipmentLevel.Id, LatestFittedMaterials).ToTimeString());
            
            ManufacturingTime.Parameters.Text = Systems.Get<LocalizationSystem>().Text(_craftingManufactureTimeLocKey, color);
            // Parameters are updated as well, so any later apply reads the same text the label
            // shows.
            ManufacturingTime.As<LabelWidget>().SetText(ManufacturingTime.Parameters.Text);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        private void OnInventoryUpdated(CraftingInventoryUpdatedEvent craftingInventoryUpdatedEvent)
        {
            // Refetched first, because RefreshMaterialsUsage rebuilds all of its data from these
            // materials.
            LatestFittedMaterials = _craftingSystem.GetFittedMaterialsForEquipmentLevel(Model.ItemId);
            RefreshMaterialsUsage();
        }

        /// <summary>
        /// Rebuilds the material entries, costs and manufacturing time, the three views that depend
        /// on the current fitting.
        /// </summary>
        private void RefreshMaterialsUsage()
        {
            Materials.Parameters.EntriesParameters = GetMaterialsParameters(_equipmentLevel.MaterialCosts, LatestFittedMaterials);
            Materials.As<EntryList>().UpdateData(Materials.Parameters);
                
            CostRequirement.Parameters = CreateRequirementParams(LatestFittedMaterials);
            CostRequirement.As<RequirementListWidget>().ApplyParameters(CostRequirement.Parameters);
            UpdateManufacturingTime();
        }

        public RectTransform Rect
        {
            get
            {
                // GetComponent runs only on first access; later reads return the cached transform.
                if (_current == null)
                {
                    _current = GetComponent<RectTransform>();
                }

                return _current;
            }
        }

        private void UpdateOldVersion()
        {
            // Shown when this blueprint's level is below the system's current blueprint level,
            // e.g. level 2 against current 3. An equal or higher level hides both the label slot
            // and its background.
            bool shouldBeVisible = (_equipmentLevel.Level < _craftingSystem.CurrentBlueprintLevel);
            _layoutInstance.GetSlot(OldVersion.SlotId).gameObject.SetActive(shouldBeVisible);
            OldVersionBackground.As<ImageWidget>().Visible = shouldBeVisible;
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Applies old-version visibility for the first item after the base initialization.
            // ApplyParameters repeats it for later items.
            UpdateOldVersion();
        }
    }
}
