/*
 * Shows one equipment level's blueprint. The player fills each material slot, sees the chance of
 * each result quality, and then manufactures it either on a timer or instantly. InitializeData
 * builds the first state from CraftingSystem and spawns every slot. OnInitialized then selects the
 * most likely quality and hides the material picker. Picking a quality or a material, or receiving
 * an inventory or research event, rebuilds the affected widgets from three pieces of shared state:
 * _selectedMaterials (one id per slot, in the order of the level's material costs),
 * _selectedQuality (1-based) and _warningIndexes. The As<T>() lookups used outside InitializeData
 * need the slots it spawns, so initialization must finish before any handler runs.
 */
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Elements;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Balancing.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public sealed class CraftingEquipmentBlueprintDetailScreen : ScreenWidget<CraftingEquipmentBlueprintDetailScreenParameters>
    {
        /// <summary>
        /// Each slot is bound in the inspector and limited to the widget type in its attribute.
        /// InitializeData fills its Parameters and spawns it, and later handlers reach the live
        /// widget through As&lt;T&gt;().
        /// </summary>
        [SerializeField][SlotConstrain(typeof(ScreenTitleBarBase))] private StringSlotContent TitleBar;
        [SerializeField][SlotConstrain(typeof(CraftingEquipmentImage))] private SlotContent Image;
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent MaterialTapLabel;
        [SerializeField][SlotConstrain(typeof(EntryList))] private EntryListSlotContent Materials;
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent QualititesChancesLabel;
        [SerializeField][SlotConstrain(typeof(EntryList))] private EntryListSlotContent QualitiesChances;
        [SerializeField][SlotConstrain(typeof(RequirementListWidget))] private RequirementListSlotContent CostRequirement;
        [SerializeField][SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent InstantAction;
        [SerializeField][SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent TimedAction;
        [SerializeField][SlotConstrain(typeof(SectionTitle))] private SectionTitleSlotContent Properties;
        [SerializeField][SlotConstrain(typeof(EntryList))] private EntryListSlotContent CoreStats;
        [SerializeField][SlotConstrain(typeof(ImageWidget))] private ImageSlotContent CoreStatsBackground;
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent ChanceOfResultHeader;
        [SerializeField][SlotConstrain(typeof(LabelWidget))] private LabelSlotContent ChanceOfResultSelectText;
        [SerializeField][SlotConstrain(typeof(CraftingEquipmentBlueprintMaterialsWidget))] private SlotContent MaterialSelection;
        [SerializeField][SlotConstrain(typeof(SectionTitle))] private SectionTitleSlotContent QualityBar;
        [SerializeField][SlotConstrain(typeof(EntryList))] private EntryListSlotContent Qualities;
        [SerializeField][SlotConstrain(typeof(LabelWidget))]private LabelSlotContent OldVersion;

        /// <summary>
        /// Screen asset opened by OnAddMoreMaterials when the player asks for more materials.
        /// </summary>
        [SerializeField] private AssetReference _cratesMaterialsAssetReference;
        /// <summary>
        /// Format keys: this one builds the result header from a quality name and a chance text,
        /// the next builds the properties title from a quality name, the next formats chance
        /// numbers, and the last builds the picker title from a characteristic name and a family
        /// name.
        /// </summary>
        [SerializeField] private LocalizationKey _craftingManufactureChanceResultLocKey;
        [SerializeField] private LocalizationKey _craftingManufactureBlueprintPropertiesLocKey;
        [SerializeField] private LocalizationKey _valuePercentageFormatLocKey;
        [SerializeField] private LocalizationKey _craftingSelectComponentsTitleLocKey;

        private CraftingSystem _craftingSystem;
        private CraftingEquipmentLevelWod _equipmentLevel;
        /// <summary>
        /// 1-based quality with the highest chance, written as a side effect of
        /// GetQualityChancesParameters. It keeps its previous value when no chance is above zero.
        /// </summary>
        private int _closestEquipmentQuality = 1;
        /// <summary>
        /// 1-based, so every lookup into a chance list or entry list subtracts one. RemoveListeners
        /// resets this and the field above to 1.
        /// </summary>
        private int _selectedQuality = 1;

        /// <summary>
        /// One parameters object shared with the material picker for the screen's lifetime.
        /// MaterialParameters is non-null only while the picker is open for a slot:
        /// OnMaterialClicked sets it and OnMaterialSelectionClosed clears it.
        /// </summary>
        private CraftingEquipmentBlueprintMaterialsWidgetParameters _selectionParameters;
        /// <summary>
        /// Slot i holds the material chosen for cost entry i. A value of -1 leaves the slot
        /// unfilled, which makes IsMaterialsFullfiled false and keeps both action buttons disabled.
        /// </summary>
        private List<int> _selectedMaterials;
        /// <summary>
        /// Slots whose kept choice differs from the fitted suggestion after an inventory update.
        /// Each is flagged in the materials list until the player clicks that slot.
        /// </summary>
        private List<int> _warningIndexes;

        /// <summary>
        /// Evaluated on every read, so the title always names the currently selected quality.
        /// </summary>
        private string PropertiesTitle => Systems.Get<LocalizationSystem>().Text(_craftingManufactureBlueprintPropertiesLocKey, _craftingSystem.GetQualityName(_selectedQuality));

        protected override IPromise InitializeData()
        {
            // Created before GetMaterialsParameters reads it, and left empty so no slot starts
            // with a warning.
            _warningIndexes = new List<int>();

            _craftingSystem = Systems.Get<CraftingSystem>();
            _equipmentLevel = _craftingSystem.GetEquipmentById(Model.EquipmentLevelId);

            TitleBar.Parameters.Text = _craftingSystem.GetBlueprintEquipmentNameByLevel(Model.EquipmentLevelId);

            _selectionParameters = new CraftingEquipmentBlueprintMaterialsWidgetParameters() { Close = OnMaterialSelectionClosed };
            // The starting selection is the crafting system's fitted choice for this level. The
            // list is later changed in place, slot by slot.
            _selectedMaterials = _craftingSystem.GetFittedMaterialsForEquipmentLevel(Model.EquipmentLevelId);

            // One entry per chance the system returns for the current materials. Each entry passes
            // its 1-based quality to OnQualitySelected.
            Qualities.Parameters.EntriesParameters = GetQualityParameters();
            Materials.Parameters.EntriesParameters = GetMaterialsParameters(_equipmentLevel.MaterialCosts, _selectedMaterials, _warningIndexes);

            var qualitiesChances = _craftingSystem.GetEquipmentBlueprintCapabilties(_selectedMaterials);

            // This call also sets _closestEquipmentQuality, so _selectedQuality can only take it
            // afterwards. For chances [0.2, 0.5, 0.3] the closest quality is 2, and the header
            // below reads qualitiesChances[1] = 0.5.
            QualitiesChances.Parameters.EntriesParameters = GetQualityChancesParameters(qualitiesChances);
            _selectedQuality = _closestEquipmentQuality;

            // Must follow the assignment above, because the header text names _selectedQuality.
            ChanceOfResultHeader.Parameters.Text = GetManufactureResultText(qualitiesChances[_selectedQuality - 1]);

            Properties.Parameters.Text = PropertiesTitle;

            InstantAction.Parameters.Action = OnInstantActionClicked;
            TimedAction.Parameters.Action = OnTimedActionClicked;
            // Both inline texts come from the current materials. UpdateButtons recomputes them
            // whenever the materials or costs change.
            InstantAction.Parameters.OptionalInlineText = _craftingSystem.GetInstantPriceForEquipment(_equipmentLevel.Id, _selectedMaterials).ToQuantityString();
            TimedAction.Parameters.OptionalInlineText = _craftingSystem.GetManufacturingTimeSeconds(_equipmentLevel.Id, _selectedMaterials).ToTimeString();

            // Costs depend on the chosen materials. The widget calls back UpdateStatsAndButtons
            // when its status changes.
            CostRequirement.Parameters = CreateRequirementParams(_selectedMaterials);

            CoreStats.Parameters.EntriesParameters = GetCoreStatsParameters();
            CoreStatsBackground.Parameters.Color = _craftingSystem.GetQualityColorConfig(_selectedQuality).Fill;
            CoreStatsBackground.Parameters.FillCenter = true;
            CoreStatsBackground.Parameters.ImageType = UnityEngine.UI.Image.Type.Sliced;

            // The base initialization comes first, then each slot is spawned from the Parameters
            // prepared above. The picker gets the shared _selectionParameters, so later
            // ApplyParameters calls reuse that same object. The image is spawned with quality 0,
            // independent of the selection.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                () => SpawnContentInLayout(Image, new CraftingItemAndQualityParameters() { ItemId = Model.EquipmentLevelId, Quality = 0 }),
                () => SpawnContentInLayout(MaterialTapLabel, MaterialTapLabel.Parameters),
                () => SpawnContentInLayout(Materials, Materials.Parameters),
                () => SpawnContentInLayout(QualititesChancesLabel, QualititesChancesLabel.Parameters),
                () => SpawnContentInLayout(QualitiesChances, QualitiesChances.Parameters),
                () => SpawnContentInLayout(CostRequirement, CostRequirement.Parameters),
                () => SpawnContentInLayout(InstantAction, InstantAction.Parameters),
                () => SpawnContentInLayout(TimedAction, TimedAction.Parameters),
                () => SpawnContentInLayout(Properties, Properties.Parameters),
                () => SpawnContentInLayout(CoreStats, CoreStats.Parameters),
                () => SpawnContentInLayout(QualityBar, QualityBar.Parameters),
                () => SpawnContentInLayout(Qualities, Qualities.Parameters),
                () => SpawnContentInLayout(MaterialSelection, _selectionParameters),
                () => SpawnContentInLayout(CoreStatsBackground, CoreStatsBackground.Parameters),
                () => SpawnContentInLayout(ChanceOfResultHeader, ChanceOfResultHeader.Parameters),
                () => SpawnContentInLayout(ChanceOfResultSelectText, ChanceOfResultSelectText.Parameters),
                () => SpawnContentInLayout(OldVersion, OldVersion.Parameters)
            );
        }

        /// <summary>
        /// The value is a raw probability, such as 0.5 rather than 50, and is formatted through the
        /// percentage key. The quality name always comes from _selectedQuality, not from the
        /// value's position.
        /// </summary>
        private string GetManufactureResultText(double value)
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();
            return localizationSystem.Text(_craftingManufactureChanceResultLocKey, _craftingSystem.GetQualityName(_selectedQuality), GetQualityChanceText(value));
        }

        /// <summary>
        /// Runs once the slots exist. Both quality lists highlight row closest − 1; for example,
        /// closest quality 3 selects row 2. The picker stays hidden until a material slot is
        /// clicked.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();

            Qualities.As<EntryList>().Select(_closestEquipmentQuality - 1);
            QualitiesChances.As<EntryList>().Select(_closestEquipmentQuality - 1);

            MaterialSelection.As<Widget>().Visible = false;
            UpdateButtons();
            UpdateOldVersion();
        }

        /// <summary>
        /// The label is shown only while this level is below the crafting system's current
        /// blueprint level. It is toggled by activating the layout slot's GameObject rather than
        /// the widget.
        /// </summary>
        private void UpdateOldVersion()
        {
            var isVisible = _equipmentLevel.Level < _craftingSystem.CurrentBlueprintLevel;
            _layoutInstance.GetSlot(OldVersion.SlotId).gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// Inventory changes can invalidate chosen materials. Research changes can alter button
        /// state and the old-version flag.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<CraftingInventoryUpdatedEvent>(OnCraftingInventoryUpdatedEvent)
                .Add<ResearchUpdatedEvent>(OnResearchUpdatedEvent);
        }

        private void OnResearchUpdatedEvent(ResearchUpdatedEvent researchUpdatedEvent)
        {
            UpdateButtons();
            UpdateOldVersion();
        }

        /// <summary>
        /// Reconciles each slot with the new fitted suggestion. If the suggestion is -1, the slot
        /// is cleared. If the choice already matches the suggestion, the slot is left alone.
        /// Otherwise the old choice is kept, and flagged, only while inventory still covers it
        /// after earlier kept slots in this pass. For example, with selected [7, 7], fitted [5, 5]
        /// and 1 of material 7 owned, slot 0 keeps 7 and gets a warning, and slot 1 switches to 5.
        /// fittedMaterials must be at least as long as _selectedMaterials.
        /// </summary>
        private void OnCraftingInventoryUpdatedEvent(CraftingInventoryUpdatedEvent eventData)
        {
            var fittedMaterials = _craftingSystem.GetFittedMaterialsForEquipmentLevel(Model.EquipmentLevelId);

            _warningIndexes.Clear();

            var clonedMaterialsCount = new Dictionary<int, int>();

            for (var i = 0; i < _selectedMaterials.Count; i++)
            {
                var materialId = _selectedMaterials[i];
                var fittedMaterial = fittedMaterials[i];

                if (fittedMaterial == -1)
                {
                    _selectedMaterials[i] = fittedMaterial;
                    continue;
                }

                if (materialId == fittedMaterial)
                {
                    continue;
                }

                // Counts only the diverging slots kept earlier in this loop, not slots whose
                // choice already matched the suggestion.
                var alreadyCloned = clonedMaterialsCount.ContainsKey(materialId) ? clonedMaterialsCount[materialId] : 0;
                var inventoryMaterials = _craftingSystem.GetOwnedMaterialAmountById(materialId);
                var remaining = inventoryMaterials - alreadyCloned;

                var lackMaterial = materialId != -1 && remaining <= 0;

                // An empty slot, or a choice the inventory can no longer cover, takes the fitted
                // suggestion.
                if (materialId == -1 || lackMaterial)
                {
                    _selectedMaterials[i] = fittedMaterial;
                }
                else
                {
                    _warningIndexes.Add(i);

                    if (!clonedMaterialsCount.ContainsKey(materialId))
                    {
                        clonedMaterialsCount.Add(materialId, 0);
                    }

                    clonedMaterialsCount[materialId] += 1;
                }
            }

            // Owned counts have changed, so an open picker is rebuilt as well. A closed picker has
            // null MaterialParameters and is skipped.
            UpdateAfterMaterialChanges();

            if (_selectionParameters.MaterialParameters != null)
            {
                _selectionParameters.Materials = GetMaterialsForSelectionWidget();
                MaterialSelection.As<CraftingEquipmentBlueprintMaterialsWidget>().ApplyParameters(_selectionParameters);
            }
        }

        /// <summary>
        /// Besides unsubscribing, resets the shared state so a reused screen starts again at
        /// quality 1 with no warnings. InitializeData assigns a fresh material list anyway.
        /// </summary>
        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners().RemoveAll();

            _selectedMaterials.Clear();
            _warningIndexes.Clear();
            _selectedQuality = _closestEquipmentQuality = 1;
        }

        /// <summary>
        /// The timed path sends the event with false and closes all screens. The instant path sends
        /// it with true and closes only this one. Both pass the live _selectedMaterials list.
        /// </summary>
        private void ExecuteTimedAction()
        {
            EventsManager.SendEvent(new ManufactureEquipmentEvent().Set(Model.EquipmentLevelId, _selectedMaterials, false));
            EventsManager.SendEvent(default(CloseAllScreens));
        }

        private void ExecuteInstantAction()
        {
            EventsManager.SendEvent(new ManufactureEquipmentEvent().Set(Model.EquipmentLevelId, _selectedMaterials, true));
            Close();
        }

        /// <summary>
        /// One entry per stat of the selected quality. Each entry's compare value comes from the
        /// player's compare-to equipment for the same characteristic, or is NaN when that equipment
        /// lacks the stat.
        /// </summary>
        private List<object> GetCoreStatsParameters()
        {
            var coreStatsParameters = new List<object>();
            var statEntries = _craftingSystem.GetEquipmentStatsByEquipmentLevelIdAndQuality(Model.EquipmentLevelId, _selectedQuality);
            var compareStatEntries = _craftingSystem.GetCompareEquipmentStats(_craftingSystem.GetPlayerCompareToEquipment(_equipmentLevel.CharacteristicWodId));
            foreach (var statEntry in statEntries.Keys)
            {
                var compareStat = compareStatEntries.ContainsKey(statEntry) ? compareStatEntries[statEntry] : double.NaN;
                coreStatsParameters.Add(new CraftingEquipmentStatEntryParameters() { StatId = statEntry, CurrentValue = statEntries[statEntry], CompareValue = compareStat });
            }

            return coreStatsParameters;
        }

        /// <summary>
        /// Chance stays a raw fraction; the value × 100 is only used to find the maximum. The
        /// strict &gt; keeps the first of tied maxima: for [0.4, 0.4, 0.2] the closest quality is
        /// 1, and for [0.3, 0.3, 0.4] it is 3.
        /// </summary>
        private List<object> GetQualityChancesParameters(List<double> qualitiesProbabilities)
        {
            var parameters = new List<object>();

            var maxEntry = 0.0;
            for (int i = 0; i < qualitiesProbabilities.Count; i++)
            {
                var value = qualitiesProbabilities[i] * 100;
                var colors = _craftingSystem.GetQualityColorConfig(i + 1);
                parameters.Add(new CraftingChanceEntryParameters() { Color = colors, ChanceText = GetQualityChanceText(qualitiesProbabilities[i]), Chance = (float)qualitiesProbabilities[i] });
                if (value > maxEntry)
                {
                    _closestEquipmentQuality = i + 1;
                    maxEntry = value;
                }
            }

            return parameters;
        }

        private string GetQualityChanceText(double value)
        {
            var localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            return localizationSystem.FormattedNumber(value, _valuePercentageFormatLocKey.Key);
        }

        /// <summary>
        /// Only the number of chances matters here; their values are not read.
        /// </summary>
        private List<object> GetQualityParameters()
        {
            var parameters = new List<object>();
            var entries = _craftingSystem.GetEquipmentBlueprintCapabilties(_selectedMaterials);
            for (int i = 0; i < entries.Count; i++)
            {
                parameters.Add(new ItemAndActionParameters(i + 1, OnQualitySelected));
            }

            return parameters;
        }

        /// <summary>
        /// Receives a 1-based quality. It re-selects the chance row and rebuilds the stats,
        /// background colour, header and properties title for that quality. The chances are fetched
        /// again from the current materials.
        /// </summary>
        private void OnQualitySelected(int quality)
        {
            _selectedQuality = quality;
            QualitiesChances.As<EntryList>().Select(_selectedQuality - 1);
            CoreStats.Parameters.EntriesParameters = GetCoreStatsParameters();
            CoreStats.As<EntryList>().UpdateData(CoreStats.Parameters);
            CoreStatsBackground.Parameters.Color = _craftingSystem.GetQualityColorConfig(_selectedQuality).Fill;
            CoreStatsBackground.As<ImageWidget>().SetColor(CoreStatsBackground.Parameters.Color);
            var qualitiesChances = _craftingSystem.GetEquipmentBlueprintCapabilties(_selectedMaterials);
            ChanceOfResultHeader.As<LabelWidget>().SetText(GetManufactureResultText(qualitiesChances[_selectedQuality - 1]));
            Properties.As<SectionTitle>().Text = PropertiesTitle;
        }

        /// <summary>
        /// selectedMaterials must be at least as long as materials. Each entry carries its slot
        /// index, which later tells OnMaterialClicked and OnMaterialFromListClicked which slot to
        /// change.
        /// </summary>
        private List<object> GetMaterialsParameters(List<QuantityItemWod> materials,
            List<int> selectedMaterials, List<int> warningIndexes)
        {
            var parameters = new List<object>();

            for (int i = 0; i < materials.Count; i++)
            {
                var material = materials[i];
                var choosedMaterialId = selectedMaterials[i];
                var warningIsActive = warningIndexes != null && warningIndexes.Contains(i);
                parameters.Add(new CraftingEquipmentBlueprintMaterialEntryParameters() { ChoosedMaterialQualityId = choosedMaterialId, MaterialCharacteristicId = material.Id, Index = i, OnClick = OnMaterialClicked, IsWarningActive = warningIsActive });
            }

            return parameters;
        }

        /// <summary>
        /// Opening a slot clears its warning and rebuilds the materials list so the flag
        /// disappears. SelectedInList is reset to -1, and GetMaterialsForSelectionWidget sets it
        /// only if the slot's current material is offered.
        /// </summary>
        private void OnMaterialClicked(CraftingEquipmentBlueprintMaterialEntryParameters eventData)
        {
            _selectionParameters.MaterialParameters = eventData;
            _selectionParameters.SelectedInList = -1;
            _warningIndexes.Remove(eventData.Index);
            Materials.Parameters.EntriesParameters = GetMaterialsParameters(_equipmentLevel.MaterialCosts, _selectedMaterials, _warningIndexes);
            Materials.As<EntryList>().UpdateData(Materials.Parameters);

            var characteristicById = _craftingSystem.GetMaterialCharacteristicById(eventData.MaterialCharacteristicId);

            var localizationSystem = Systems.Get<LocalizationSystem>();

            _selectionParameters.TitleText = localizationSystem.Text(_craftingSelectComponentsTitleLocKey.Key, localizationSystem.Text(_craftingSystem.GetMaterialCharacteristicNameId(eventData.MaterialCharacteristicId)), localizationSystem.Text(_craftingSystem.GetMaterialFamilyNameId(characteristicById.FamilyWodId)));
            _selectionParameters.Materials = GetMaterialsForSelectionWidget();

            MaterialSelection.As<CraftingEquipmentBlueprintMaterialsWidget>().ApplyParameters(_selectionParameters);
            MaterialSelection.As<Widget>().Visible = true;
        }

        /// <summary>
        /// Returns null while no slot is open. For each available material it counts the slots
        /// already using it, minus the open slot's own choice, and offers the material only if the
        /// amount owned exceeds that count. For example, with 3 of id 9 owned and slots [9, 9, -1]:
        /// opening slot 2 offers 1, and opening slot 0 offers 2 and marks it selected.
        /// </summary>
        private List<object> GetMaterialsForSelectionWidget()
        {
            if (_selectionParameters.MaterialParameters == null)
            {
                return null;
            }
            var availableMaterials = _craftingSystem.GetAvailableMaterialsForCharacteristic(_selectionParameters.MaterialParameters.MaterialCharacteristicId);
            var parameters = new List<object>();

            var index = 0;
            foreach (var materialId in availableMaterials.Keys)
            {
                var selected = _selectedMaterials.FindAll(temp => temp == materialId);
                var selectedCount = selected.Count;
                if (materialId == _selectionParameters.MaterialParameters.ChoosedMaterialQualityId)
                {
                    selectedCount--;
                }
                if (selectedCount < availableMaterials[materialId])
                {
                    parameters.Add(GetMaterialParams(materialId, OnMaterialFromListClicked, availableMaterials[materialId] - selectedCount));

                    if (materialId == _selectionParameters.MaterialParameters.ChoosedMaterialQualityId)
                    {
                        _selectionParameters.SelectedInList = index;
                    }
                    // Counts only the offered entries, so it matches their positions in the list
                    // before the insertion below.
                    index++;
                }
            }

            // Unless exactly six entries were offered, an add-more entry goes first. It has id -1,
            // an empty name and icon, quality-0 colours and OnAddMoreMaterials as its action.
            if (parameters.Count != 6)
            {
                parameters.Insert(0, new CraftingItemEntryParameters(-1, string.Empty, string.Empty, _craftingSystem.GetQualityColorConfig(0), OnAddMoreMaterials, 0, false));
            }

            return parameters;
        }

        /// <summary>
        /// ownAmount is the remaining amount the caller computed, not the total owned.
        /// </summary>
        private CraftingItemEntryParameters GetMaterialParams(int materialId, Action<int> action, long ownAmount)
        {
            var materialById = _craftingSystem.GetMaterialById(materialId);
            var name = _craftingSystem.GetMaterialName(materialId, materialById.Quality);
            var icon = _craftingSystem.GetMaterialIconByCharacteristicId(materialById.CharacteristicWodId);
            var colors = _craftingSystem.GetQualityColorConfig(materialById.Quality);
            return new CraftingItemEntryParameters(materialId, name, icon, colors, action, ownAmount, _craftingSystem.IsMaterialDeprecated(materialId));
        }

        /// <summary>
        /// The id is ignored. The crates screen opens on the family of the open slot's
        /// characteristic, which relies on MaterialParameters being set; that holds because this
        /// entry exists only in lists built while a slot is open.
        /// </summary>
        private void OnAddMoreMaterials(int emptyId)
        {

            var characteristicById = _craftingSystem.GetMaterialCharacteristicById(_selectionParameters.MaterialParameters.MaterialCharacteristicId);

            EventsManager.SendEvent(new OpenScreen().Set(_cratesMaterialsAssetReference.AssetName, new CraftingCratesScreenParameters() { SelectedCategoryId = characteristicById.FamilyWodId }, -1));
        }

        /// <summary>
        /// Writes into the open slot and leaves the picker open, so the player can pick again.
        /// </summary>
        private void OnMaterialFromListClicked(int materialQualityId)
        {
            _selectedMaterials[_selectionParameters.MaterialParameters.Index] = materialQualityId;
            UpdateAfterMaterialChanges();
        }

        /// <summary>
        /// Rebuilding the chances also rewrites _closestEquipmentQuality but keeps
        /// _selectedQuality, so the highlight and header stay on the player's quality. The
        /// materials list, costs and buttons are refreshed after that.
        /// </summary>
        private void UpdateAfterMaterialChanges()
        {
            var qualitiesChances = _craftingSystem.GetEquipmentBlueprintCapabilties(_selectedMaterials);
            QualitiesChances.Parameters.EntriesParameters = GetQualityChancesParameters(qualitiesChances);
            QualitiesChances.Parameters.SelectedIndex = _selectedQuality - 1;
            QualitiesChances.As<EntryList>().UpdateData(QualitiesChances.Parameters);
            ChanceOfResultHeader.As<LabelWidget>().SetText(GetManufactureResultText(qualitiesChances[_selectedQuality - 1]));

            Materials.Parameters.EntriesParameters = GetMaterialsParameters(_equipmentLevel.MaterialCosts, _selectedMaterials, _warningIndexes);
            Materials.As<EntryList>().UpdateData(Materials.Parameters);
            UpdateStatsAndButtons();
        }

        /// <summary>
        /// Clears the open slot first, so inventory updates stop rebuilding the picker. Then it
        /// removes the highlight from the materials list.
        /// </summary>
        private void OnMaterialSelectionClosed()
        {
            _selectionParameters.MaterialParameters = null;

            MaterialSelection.As<Widget>().Visible = false;
            Materials.As<EntryList>().Select(-1);
        }

        /// <summary>
        /// Passes costs only, with Requirements left null. The costs are recomputed from the given
        /// material ids.
        /// </summary>
        private RequirementListParameters CreateRequirementParams(List<int> usedMaterials)
        {
            return new RequirementListParameters()
            {
                Requirements = null,
                Costs = _craftingSystem.GetCostsRequirements(Model.EquipmentLevelId, usedMaterials),
                StatusUpdatedCallback = UpdateStatsAndButtons,
                QueueTaskType = "CRAFTING",
                SpawnTitle = false,
            };
        }

        /// <summary>
        /// The costs widget must be updated before UpdateButtons, which reads its AllConditionsMet.
        /// </summary>
        private void UpdateStatsAndButtons()
        {
            CostRequirement.Parameters = CreateRequirementParams(_selectedMaterials);
            CostRequirement.As<RequirementListWidget>().ApplyParameters(CostRequirement.Parameters);

            UpdateButtons();
        }

        /// <summary>
        /// The timed button needs all cost conditions met and every slot filled. The instant button
        /// needs only filled slots.
        /// </summary>
        private void UpdateButtons()
        {
            InstantAction.Parameters.OptionalInlineText = _craftingSystem.GetInstantPriceForEquipment(_equipmentLevel.Id, _selectedMaterials).ToQuantityString();
            InstantAction.As<DefaultButtonWidget>().ApplyParameters(InstantAction.Parameters);

            TimedAction.Parameters.OptionalInlineText = _craftingSystem.GetManufacturingTimeSeconds(_equipmentLevel.Id, _selectedMaterials).ToTimeString();
            TimedAction.As<DefaultButtonWidget>().ApplyParameters(TimedAction.Parameters);

            TimedAction.As<DefaultButtonWidget>().Interactable = CostRequirement.As<RequirementListWidget>().AllConditionsMet && IsMaterialsFullfiled;
            InstantAction.As<DefaultButtonWidget>().Interactable = IsMaterialsFullfiled;
        }

        /// <summary>
        /// A running task counts as occupying a slot. For example, size 10 with 9 owned plus a task
        /// gives 10, so no free slot.
        /// </summary>
        private bool HasEmptyInventorySlot
        {
            get
            {
                var ownedEquipmentCount = _craftingSystem.GetPlayerOwnedEquipmentAmount() + (_craftingSystem.CurrentTask != null ? 1 : 0);
                return _craftingSystem.EquipmentInventorySize > ownedEquipmentCount;
            }
        }

        /// <summary>
        /// Both buttons are disabled before the task-queue flow starts, and its confirm and cancel
        /// callbacks re-enable them through UpdateActionButtons. With no free slot, the
        /// inventory-expand dialog opens instead.
        /// </summary>
        private void OnTimedActionClicked()
        {
            if (HasEmptyInventorySlot)
            {
                TimedAction.As<DefaultButtonWidget>().Interactable = false;
                InstantAction.As<DefaultButtonWidget>().Interactable = false;
                CostRequirement.As<RequirementListWidget>().PerformTaskQueueAction(ExecuteTimedAction, OnTaskQueueConfirm, OnTaskQueueCancel);
            }
            else
            {
                var consumablesSystem = Systems.Get<ConsumablesSystem>();
                var inventoryExpandHandler = consumablesSystem.GetHandler<ConsumableEquipmentInventoryExpandHandler>();
                inventoryExpandHandler.OpenUseCraftingInventoryExpandDialog(true);
            }
        }

        /// <summary>
        /// Charges hard currency at the instant price recomputed from the current materials.
        /// ExecuteInstantAction runs only as the currency system's success callback.
        /// </summary>
        private void OnInstantActionClicked()
        {
            if (HasEmptyInventorySlot)
            {
                var currencySystem = Systems.Get<CurrencySystem>();
                currencySystem.TryHardCurrencyActionWithCost(_craftingSystem.GetInstantPriceForEquipment(_equipmentLevel.Id,
                    _selectedMaterials), ExecuteInstantAction, HardCurrencyActionType.ManufactureNow);
            }
            else
            {
                var consumablesSystem = Systems.Get<ConsumablesSystem>();
                var inventoryExpandHandler = consumablesSystem.GetHandler<ConsumableEquipmentInventoryExpandHandler>();
                inventoryExpandHandler.OpenUseCraftingInventoryExpandDialog(true);
            }
        }

        private void OnTaskQueueConfirm()
        {
            UpdateActionButtons();
        }

        private void OnTaskQueueCancel()
        {
            UpdateActionButtons();
        }

        /// <summary>
        /// The bool tests use Unity's object checks, so destroyed widgets are skipped. Instant
        /// needs only requirements met. Timed also needs costs met and no current crafting task.
        /// </summary>
        private void UpdateActionButtons()
        {
            var instantAction = InstantAction.As<DefaultButtonWidget>();
            var timedAction = TimedAction.As<DefaultButtonWidget>();
            var costRequirement = CostRequirement.As<RequirementListWidget>();

            if (instantAction)
            {
                instantAction.Interactable = costRequirement && costRequirement.AreRequirementsMet;
            }

            if (timedAction)
            {
                timedAction.Interactable = costRequirement && costRequirement.AreCostsMet && costRequirement.AreRequirementsMet && _craftingSystem.CurrentTask == null;
            }
        }

        /// <summary>
        /// False as soon as any slot holds -1. An empty list counts as fulfilled.
        /// </summary>
        private bool IsMaterialsFullfiled => !_selectedMaterials.Contains(-1);
    }
}
