/*
 * Builds a building's manage tab from every level of the building in a slot. A main table has one
 * column per visible stat and one row per level. An additional table lists, per level, only the
 * stats whose value differs from the level before. A destroy button opens a confirmation dialog.
 * InitializeData resolves the systems, fills all slot parameters in two passes over the level
 * list, and then spawns the slots in order. OnInitialized and the event handlers later adjust
 * visibility, the button state and the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Millenium.Buildings.Widgets.ConstructionAndUpgrade;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Widgets.Manage
{
    public class BuildingManageTab : TabWidget<BuildingScreenParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ManageEntriesHeader))]
        protected ManageEntrySlotContent Header;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent Entries;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ManageEntriesHeader))]
        protected ManageEntrySlotContent AdditionalHeader;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent AdditionalEntries;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent DestroyBuilding;

        [UnityEngine.SerializeField]
        private ScriptableString _sectionMain;

        [UnityEngine.SerializeField]
        private ScriptableString _sectionAdditional;

        [UnityEngine.SerializeField]
        private GenericDialogData _destroyBuildingDialog;

        [UnityEngine.SerializeField]
        private LocalizationKey _yesKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _cancelKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _headerManageLevelsKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _headerAdditionalKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _formatHiddenKey;

        [UnityEngine.SerializeField]
        private Affix __buildingDestructionDescription;

        /// <summary>
        /// These four are assigned only in InitializeData; OnInitialized, the listeners and the
        /// handlers read them without null checks.
        /// </summary>
        private MillenniumBuildingSystem _buildingSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        private StatFormattingHelper _formattingHelper;
        private Affixes _affixes;

        protected override IPromise InitializeData()
        {
            _buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _formattingHelper = Systems.Get<MillenniumStatsSystem>().StatFormattingHelper;
            _affixes = Systems.Get<IAffixesHolder>().Affixes;

            DestroyBuilding.Parameters.Action = OnDestroyBuilding;
            // When there is no level list, all table and button setup is skipped and the slots are
            // spawned with whatever parameters they already hold.
            List<int> allBuildingsId = _buildingSystem.GetBuildingLevelIds(Model.BuildingSlotId);
            if (allBuildingsId != null)
            {
                int firstLevelBuilding = allBuildingsId[0];
                IBuildingWod genericBuilding = _buildingSystem.GetBuildingWod(_buildingSystem.GetBuildingId(Model.BuildingSlotId));
                // While an upgrade is running the building reports the level being built, so one
                // is subtracted. For example, level 3 under construction gives 2 here, and the
                // selected rows stop at level 2.
                int actualLevelBuilding = _buildingSystem.IsBuildingUnderConstruction(Model.BuildingSlotId) ? genericBuilding.Level - 1 : genericBuilding.Level;

                IBuildingWod firstBuildingWod = _buildingSystem.GetBuildingWod(firstLevelBuilding);
                List<IQuantityItemWod> abilities = firstBuildingWod.Abilities;

                Header.Parameters.AttributesValues.Clear();
                Header.Parameters.EntryName = _localizationSystem.Text(_headerManageLevelsKey);
                AdditionalHeader.Parameters.AttributesValues.Clear();
                AdditionalHeader.Parameters.EntryName = _localizationSystem.Text(_headerAdditionalKey);

                Entries.Parameters.EntriesParameters = new List<object>();
                AdditionalEntries.Parameters.EntriesParameters = new List<object>();

                // Maps a stat formatter id to its column index; order is the next free column, and
                // zeroValues holds each column's initial-value text.
                var attributeIdToParameterIndex = new Dictionary<int, int>();
                int order = 0;

                List<string> zeroValues = new List<string>();
                for (int i = 0; i < allBuildingsId.Count; i++)
                {
                    var building = _buildingSystem.GetBuildingWod(allBuildingsId[i]);
                    abilities = building.Abilities;

                    //find out what affixes (attributes) the building provides in its levels
                    for (int j = 0; j < abilities.Count; j++)
                    {
                        var statFormatter = _formattingHelper.GetStatFormatter(abilities[j].Id);
                        // A column is added only for a stat with a formatter that has no column
                        // yet and whose main-section format is not the hidden key. Columns
                        // therefore follow first appearance: if level 1 has A and level 2 has A
                        // and B, then A is column 0 and B is column 1.
                        if (statFormatter != null && !attributeIdToParameterIndex.ContainsKey(statFormatter.Id) && statFormatter.Format(_sectionMain.Data) != _formatHiddenKey.Key)
                        {
                            attributeIdToParameterIndex[statFormatter.Id] = order;
                            order++;
                            string formattedAttName = _localizationSystem.Text(_affixes.Name.Format(statFormatter.NameKey));
                            Header.Parameters.AttributesValues.Add(formattedAttName);
                            // Text of the formatter's initial value; it prefills this column in
                            // every row, so a level that lacks the stat still shows a value.
                            zeroValues.Add(_formattingHelper.Text(_formattingHelper.GetInitValue(statFormatter), statFormatter, _sectionMain.Data));
                        }
                    }
                }
                // The second pass fills one row per level. Both row objects are created lazily, so
                // a level with no non-empty text adds nothing to a table.
                for (int i = 0; i < allBuildingsId.Count; i++)
                {
                    var building = _buildingSystem.GetBuildingWod(allBuildingsId[i]);
                    int buildingLevel = building.Level;
                    ManageEntryParameters entryParameters = null;
                    AdditionalEntryParameters additionalEntryParameters = null;
                    abilities = building.Abilities;
                    for (int j = 0; j < abilities.Count; j++)
                    {
                        double value = abilities[j].Quantity;
                        var statFormatter = _formattingHelper.GetStatFormatter(abilities[j].Id);
                        if (statFormatter != null)
                        {
                            //make a all values row entry
                            if (statFormatter.Format(_sectionMain.Data) != _formatHiddenKey.Key)
                            {
                                // The lookup cannot miss, because the first pass added every
                                // formatter that passes this same hidden check. Two abilities that
                                // share a formatter id write to the same column, and the later one
                                // wins.
                                AddMainEntryValue(ref entryParameters, statFormatter, _sectionMain.Data, value, buildingLevel, attributeIdToParameterIndex[statFormatter.Id], zeroValues);
                            }

                            //make a new value row entry if this building changes the value and value is not hidden
                            IQuantityItemWod prevLvlAbility = null;
                            // For the first level, or when the previous level lacks this ability,
                            // prevLvlAbility stays null and the row compares against the
                            // formatter's initial value.
                            if (i > 0)
                            {
                                IBuildingWod prevLvlBuilding = _buildingSystem.GetBuildingWod(allBuildingsId[i - 1]);
                                prevLvlAbility = prevLvlBuilding.Abilities.Find(temp => temp.Id == abilities[j].Id);
                            }
                            // The additional table is not filtered by the hidden-key check and is
                            // formatted with the additional section instead.
                            AddAdditionalEntryRow(ref additionalEntryParameters, statFormatter, _sectionAdditional.Data, value, prevLvlAbility, buildingLevel);
                        }
                    }

                    // Each row whose level is at or below the built level moves the selection to
                    // itself, so the last such row stays selected. For levels 1 to 5 with every
                    // row present and built level 3, SelectedIndex ends at 2.
                    if (entryParameters != null)
                    {
                        Entries.Parameters.EntriesParameters.Add(entryParameters);
                        //set selected index to last level which is already build
                        if (buildingLevel <= actualLevelBuilding)
                            Entries.Parameters.SelectedIndex = Entries.Parameters.EntriesParameters.Count - 1;
                    }
                    if (additionalEntryParameters != null)
                    {
                        AdditionalEntries.Parameters.EntriesParameters.Add(additionalEntryParameters);
                        if (buildingLevel <= actualLevelBuilding)
                            AdditionalEntries.Parameters.SelectedIndex = AdditionalEntries.Parameters.EntriesParameters.Count - 1;
                    }
                }

                // The button is enabled only when the building is destroyable. Unit-training
                // buildings also show it when it is not destroyable, so there it appears disabled.
                var destroyable = _buildingSystem.IsBuildingDestroyable(firstLevelBuilding);
                var buildingId = _buildingSystem.GetBuildingId(Model.BuildingSlotId);
                var visible = _buildingSystem.IsUnitTrainingBuilding(buildingId);
                DestroyBuilding.Parameters.Enabled = destroyable;
                DestroyBuilding.Parameters.Visible = destroyable || visible;
            }

            // The base content spawns first, and then the slots spawn one after another, each
            // waiting for the previous promise.
            return Promise.Sequence(new Func<IPromise>[]
            {
                (() => base.InitializeData()),
                (() => SpawnContentInLayout(Header, Header.Parameters)),
                (() => SpawnContentInLayout(Entries, Entries.Parameters)),
                (() => SpawnContentInLayout(AdditionalHeader, AdditionalHeader.Parameters)),
                (() => SpawnContentInLayout(AdditionalEntries, AdditionalEntries.Parameters)),
                (() => SpawnContentInLayout(DestroyBuilding, DestroyBuilding.Parameters))
            });
        }

        /// <summary>
        /// Writes one formatted value into a level's row. On the first non-empty value it creates
        /// the row, names it with the level number and copies zeroValues so that rows never share a
        /// list. An empty text leaves the column at its initial value and does not create the row.
        /// </summary>
        private void AddMainEntryValue(ref ManageEntryParameters parameters, StatFormatter statFormatter, string section, double value, int level, int index, List<string> zeroValues)
        {
            string textValue = _formattingHelper.Text(value, statFormatter, section);
            if (!string.IsNullOrEmpty(textValue))
            {
                if (parameters == null)
                {
                    parameters = new ManageEntryParameters();
                    parameters.EntryName = level.ToString();
                    parameters.AttributesValues = new List<string>(zeroValues);
                }
                parameters.AttributesValues[index] = textValue;
            }
        }

        /// <summary>
        /// Adds a row to a level's group only when the value differs from the previous level's
        /// value or from the initial value. For example, capacity 100 at level 2 and 100 at level 3
        /// adds nothing for level 3, while 150 adds a row with the stat name and the formatted 150.
        /// </summary>
        private void AddAdditionalEntryRow(ref AdditionalEntryParameters parameters, StatFormatter statFormatter, string section, double value, IQuantityItemWod prevAbility, int level)
        {
            double prevValue = prevAbility != null ? prevAbility.Quantity : _formattingHelper.GetInitValue(statFormatter);
            if (!_formattingHelper.IsEqual(value, prevValue))
            {
                string textValue = _formattingHelper.Text(value, statFormatter, section);
                if (!string.IsNullOrEmpty(textValue))
                {
                    if (parameters == null)
                    {
                        parameters = new AdditionalEntryParameters();
                        parameters.EntryName = level.ToString();
                        parameters.RowsParameters = new List<object>();
                    }
                    parameters.RowsParameters.Add(new AdditionalEntryRowParameters
                    {
                        Description = _localizationSystem.Text(_affixes.Name.Format(statFormatter.NameKey)),
                        Value = textValue
                    });
                }
            }
        }

        /// <summary>
        /// Runs after the slots have spawned. It disables destruction during construction and hides
        /// each header whose table has no rows.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();

            //building destruction
            if (_buildingSystem.IsBuildingUnderConstruction(Model.BuildingSlotId))
            {
                DestroyBuilding.As<DefaultButtonWidget>().Interactable = false;
            }

            Header.As<ManageEntriesHeader>().Visible = Entries.Parameters.EntriesParameters.Count > 0;

            AdditionalHeader.As<ManageEntriesHeader>().Visible = AdditionalEntries.Parameters.EntriesParameters.Count > 0;
        }

        /// <summary>
        /// Looks for a building-specific message key made from the building's name through the
        /// affix, and falls back to the dialog's generic message when localization has no such key.
        /// </summary>
        private void OnDestroyBuilding()
        {
            var buildingId = _buildingSystem.GetBuildingId(Model.BuildingSlotId);
            string buildingName = _buildingSystem.GetName(buildingId);
            string messageKey = __buildingDestructionDescription.Format(buildingName);
            if (!_localizationSystem.Contains(messageKey))
                messageKey = _destroyBuildingDialog.Message.Key;
            var data = new GenericDialogParameters(_destroyBuildingDialog.Title.Key, messageKey);
            data.SetButtonActions(OnDestroyBuildingConfirm, OnDestroyBuildingCancel);
            data.SetButtonTexts(_yesKey, _cancelKey);
            EventsManager.SendEvent(new OpenGenericDialog(data));
        }

        /// <summary>
        /// Removal is requested for the slot first, and then the active screen is closed.
        /// </summary>
        private void OnDestroyBuildingConfirm()
        {
            EventsManager.SendEvent(new RemoveBuildingEvent().Set(Model.BuildingSlotId));
            EventsManager.SendEvent<CloseActiveScreen>(null);
        }

        /// <summary>
        /// Cancel takes no action in this tab.
        /// </summary>
        private void OnDestroyBuildingCancel()
        {
        }

        /// <summary>
        /// Only the end of a BUILDING task counts (no active task left). Selection then advances
        /// one row, clamped to the last: with 5 rows, index 2 becomes 3, and index 4 stays 4.
        /// </summary>
        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            //when current construction is finished, destruction is allowed again and the next level gets selected
            if (eventData.ActiveTask == null && eventData.TaskType == "BUILDING")
            {
                DestroyBuilding.As<DefaultButtonWidget>().Interactable = true;

                Entries.As<EntryList>().Select(UnityEngine.Mathf.Min(Entries.Parameters.SelectedIndex + 1, Entries.Parameters.EntriesParameters.Count - 1));
            }
        }

        /// <summary>
        /// Both subscriptions depend on the state at the moment they are added. RemoveListeners
        /// removes both unconditionally, covering whichever ones were added.
        /// </summary>
        protected override void AddListeners()
        {
            base.AddListeners();

            //building destruction
            if (_buildingSystem.IsBuildingUnderConstruction(Model.BuildingSlotId))
            {
                EventsManager.AddListener<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
            }

            var buildingId = _buildingSystem.GetBuildingId(Model.BuildingSlotId);
            if (_buildingSystem.IsUnitTrainingBuilding(buildingId))
            {
                EventsManager.AddListener<UnitsUpdatedEvent>(OnUnitsUpdatedEvent);
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            EventsManager.RemoveListener<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
            EventsManager.RemoveListener<UnitsUpdatedEvent>(OnUnitsUpdatedEvent);
        }

        /// <summary>
        /// Recomputes the button from the current building id; it stays non-interactable while
        /// construction is running.
        /// </summary>
        protected void OnUnitsUpdatedEvent(UnitsUpdatedEvent eventData)
        {
            var buildingId = _buildingSystem.GetBuildingId(Model.BuildingSlotId);
            var isDestroyable = _buildingSystem.IsBuildingDestroyable(buildingId);
            DestroyBuilding.As<DefaultButtonWidget>().Interactable = isDestroyable && !_buildingSystem.IsBuildingUnderConstruction(Model.BuildingSlotId);
        }
    }
}
