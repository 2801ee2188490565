/*
 * Builds a statistics screen for a combat asset that is either a unit or a trap, and can offer to
 * destroy owned copies. InitializeData works out which system owns the asset by asking the units
 * system first. It caches that system and the asset's data, fills the entry list parameters, then
 * spawns the title bar, the stat list and, only when the model is destroyable, the destroy slider.
 * OnInitialized sets the title once that content exists. Destroying runs from the slider callback
 * through a confirmation dialog to OnConfirmDestroy, which sends a unit or trap destroy event and
 * closes the active screen.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.Units.Widgets.Production;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Units.Widgets.Statistics
{
    public sealed class UnitStatisticsScreen : ScreenWidget<CombatAssetDetailScreenParameters>
    {
        //slots
        [SerializeField, SlotConstrain(typeof(ScreenTitleBar))] private SlotContent TitleBar;
        [SerializeField, SlotConstrain(typeof(EntryList))] private EntryListSlotContent StatDisplayList;
        [SerializeField, SlotConstrain(typeof(UnitStatisticsDestroy))] private SlotContent DestroySlider;

        //configs
        [SerializeField] private TextStyleConfig _labelTextStyle;
        [SerializeField] private TextStyleConfig _strengthStatTextStyle;
        [SerializeField] private TextStyleConfig _weaknessStatTextStyle;
        [SerializeField] private TextStyleConfig _miscStatTextStyle;
        
        //widget prefabs
        [SerializeField] private Widget _powerPipGroupPrefab;
        [SerializeField] private Widget _labelWidgetPrefab;
        /// <summary>
        /// Pip range for numeric stats: each positive stat lights at least _minPipCount pips out of
        /// _maxPipCount, and the span between the two is scaled by the stat value.
        /// </summary>
        [SerializeField] private int _maxPipCount;
        [SerializeField] private int _minPipCount;
        [SerializeField] private AssetReference _confirmDestroyDialog;
        
        //localization
        [SerializeField] private LocalizationKey _combatAssetOwnedLocKey;
        [SerializeField] private LocalizationKey _combatAssetClassTitleLocKey;
        [SerializeField] private LocalizationKey _combatAssetSpecialityLocKey;
        [SerializeField] private LocalizationKey _combatAssetStrongVsLocKey;
        [SerializeField] private LocalizationKey _combatAssetWeakVsLocKey;
        [SerializeField] private LocalizationKey _genericNoneLocKey;
        [SerializeField] private LocalizationKey _uiDialogDestroyTitle;
        [SerializeField] private LocalizationKey _uiDialogDestroyDesc;

        /// <summary>
        /// Set in InitializeData and read by later calls to choose between unit and trap systems,
        /// events and the speciality row, so it is only meaningful after InitializeData has run.
        /// </summary>
        private bool _isUnit;

        private CombatAssetWod CombatAssetWod { get; set; }
        private CombatAssetSystem CombatAssetSystem { get; set; }

        /// <summary>
        /// The same quantity goes into either a units or a traps destroy event, chosen by _isUnit.
        /// </summary>
        private void SendDestroyRequest(QuantityItemWod quantity)
        {
            if (_isUnit == true)
            {
                EventsManager.SendEvent(new UnitsDestroyEvent().Set(quantity));
            }
            else 
            {
                EventsManager.SendEvent(new TrapsDestroyEvent().Set(quantity));   
            }
        }

        protected override IPromise InitializeData()
        {
            // An asset counts as a unit when the units system finds data for its id; any other id
            // is treated as a trap.
            _isUnit = Systems.Get<PELSALIA.Millennium.UnitsSystem>().GetUnitWod(Model.UnitId) != null;
            CombatAssetSystem = _isUnit ? Systems.Get<PELSALIA.Millennium.UnitsSystem>() : Systems.Get<TrapsSystem>();
            CombatAssetWod = CombatAssetSystem.GetCombatAssetWod(Model.UnitId);
            // Must come after CombatAssetSystem and CombatAssetWod are set, because building the
            // rows reads both.
            StatDisplayList.Parameters.EntriesParameters = CreateStatParamList();

            // Promise.All resolves once all three spawns finish; when the model is not
            // destroyable, a resolved promise takes the slider's place and the slider slot stays
            // empty.
            return Promise.All
            (
                SpawnContentInLayout(TitleBar),
                SpawnContentInLayout(StatDisplayList, StatDisplayList.Parameters),
                Model.Destroyable ? SpawnContentInLayout(DestroySlider, new UnitStatisticsDestroyParameters().Set(GetOwnedCount(), _isUnit, OnDestroyButtonPressed)) : Promise.Resolved() 
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // The title comes from whichever system InitializeData chose, so it works for units
            // and traps alike.
            TitleBar.As<ScreenTitleBar>().SetTitle(CombatAssetSystem.GetLocalizedName(CombatAssetWod.Id));
        }

        void OnDestroyButtonPressed(long unitAmount)
        {
            // Power is stored per single asset, and the dialog shows it multiplied by the chosen
            // amount, e.g. 3 units at power 50 show 150.
            var power = CombatAssetWod.StatisticData.GetStat(CombatAssetStatisticStatType.Power).Value;
            var dialogDesc = Systems.Get<LocalizationSystem>().Text(_uiDialogDestroyDesc, ((double)unitAmount).ToQuantityString(), CombatAssetSystem.GetLocalizedName(CombatAssetWod.Id), (power * unitAmount).ToQuantityString());
            var dialogTitle = Systems.Get<LocalizationSystem>().Text(_uiDialogDestroyTitle, CombatAssetSystem.GetLocalizedName(CombatAssetWod.Id));
            // The confirm callback captures unitAmount, so the amount destroyed is the one chosen
            // when the button was pressed.
            EventsManager.SendEvent(new OpenDialog().Set(_confirmDestroyDialog.AssetName, new DialogWithDynamicLabelParameters(dialogDesc, dialogTitle,
                () => { OnConfirmDestroy(unitAmount); }, null, null), false));
        }

        /// <summary>
        /// Sends CloseActiveScreen with no payload; OnConfirmDestroy calls this right after sending
        /// the destroy request.
        /// </summary>
        static void CloseDialog()
        {
            EventsManager.SendEvent<CloseActiveScreen>(null);
        }

        void OnConfirmDestroy(long unitAmount)
        {
            var quantity = CreateQuantityWodForRequest(unitAmount);
            SendDestroyRequest(quantity);
            
            CloseDialog();
        }

        /// <summary>
        /// Builds a row whose value is a plain label widget; an empty label and empty text give a
        /// blank spacer row.
        /// </summary>
        StatisticsDisplayEntryParameters CreateTextStat(string statLabel, string statText, TextStyleConfig statTextConfig)
        {
            var entry = new StatisticsDisplayEntryParameters();
            var statDisplayParams = new LabelParameters { Text = statText, TextStyle = statTextConfig };
            entry.LabelText = statLabel;
            entry.StatDisplayWidget = _labelWidgetPrefab;
            entry.StatDisplayParameters = statDisplayParams;

            return entry;
        }

        /// <summary>
        /// Builds a row whose value is a pip group with activePips lit out of totalPips.
        /// </summary>
        StatisticsDisplayEntryParameters CreatePowerPipStatParams(string statLabel, int activePips, int totalPips)
        {
            var entry = new StatisticsDisplayEntryParameters();
            var statDisplayParams = new PowerPipGroupParameters(activePips, totalPips);
            entry.LabelText = statLabel;
            entry.StatDisplayWidget = _powerPipGroupPrefab;
            entry.StatDisplayParameters = statDisplayParams;

            return entry;
        }

        QuantityItemWod CreateQuantityWodForRequest(long unitAmount)
        {
            var unitId = Model.UnitId;
            var quantity = new QuantityItemWod(unitId, unitAmount);
            return quantity;
        }

        /// <summary>
        /// Row order is class, speciality (units only), strong vs, weak vs, a spacer, one row per
        /// non-power stat, another spacer, owned count and total power. Power is skipped in the
        /// loop so that it appears only as the final total.
        /// </summary>
        List<object> CreateStatParamList()
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();

            List<StatisticsDisplayEntryParameters> entries = new List<StatisticsDisplayEntryParameters>();
            // For example, max 10 and min 2 leave 8 pips to scale by the stat value.
            var availablePips = _maxPipCount - _minPipCount;

            entries.Add(CreateTextStat(localizationSystem.Text(_combatAssetClassTitleLocKey), CombatAssetSystem.GetClassNameById(CombatAssetWod.TargetClassWodId), _miscStatTextStyle));
            if (_isUnit == true)
            {
                entries.Add(CreateTextStat(localizationSystem.Text(_combatAssetSpecialityLocKey), CombatAssetSystem.GetCombatAssetSpecialityLocalizedName(this.CombatAssetWod), _miscStatTextStyle));
            }
            entries.Add(CreateTextStat(localizationSystem.Text(_combatAssetStrongVsLocKey), CombatAssetSystem.GetCombatAssetStrongVsLocalizedName(this.CombatAssetWod), _strengthStatTextStyle));
            entries.Add(CreateTextStat(localizationSystem.Text(_combatAssetWeakVsLocKey), CombatAssetSystem.GetCombatAssetWeakVsLocalizedName(this.CombatAssetWod), _weaknessStatTextStyle));
            entries.Add(CreateTextStat(string.Empty, string.Empty, _labelTextStyle));
            
            for (var i = 0; i < CombatAssetWod.StatisticData.Stats.Count; i++)
            {
                var stat = CombatAssetWod.StatisticData.Stats[i];

                if (stat.Type == CombatAssetStatisticStatType.Power) continue;

                var label = localizationSystem.Text(GetCombatAssetStatisticStatNameId(stat.Type));
                // Zero or negative values show the generic none text instead of pips.
                if (stat.Value > 0)
                {
                    // Example: with min 2, max 10 and a value of 0.5, usablePips is round(0.5 * 8)
                    // = 4, so 6 of 10 pips are lit. Math.Round rounds halves to even, so 2.5
                    // becomes 2.
                    var usablePips = (int)Math.Round(stat.Value * availablePips);
                    entries.Add(CreatePowerPipStatParams(label, _minPipCount + usablePips, _maxPipCount));
                }
                else
                {
                    entries.Add(CreateTextStat(label, _genericNoneLocKey.Text(), _labelTextStyle));
                }
            }
            
            entries.Add(CreateTextStat(string.Empty, string.Empty, _labelTextStyle));
            entries.Add(CreateTextStat(localizationSystem.Text(_combatAssetOwnedLocKey), CombatAssetSystem.GetOwnedCount(Model.UnitId).ToString(), _miscStatTextStyle));
            entries.Add(CreateTextStat(localizationSystem.Text(GetCombatAssetStatisticStatNameId(CombatAssetStatisticStatType.Power)), GetTotalPowerForUnit().ToQuantityString(), _miscStatTextStyle));

            // The entry list parameters take plain objects, so the typed list is converted element
            // by element.
            return entries.ConvertAll<object>((entry) => entry);
        }

        string GetCombatAssetStatisticStatNameId(CombatAssetStatisticStatType statType)
        {
            // The localization key comes from formatting the stat type's enum name, in lower case,
            // into an affix pattern; Power, for example, contributes "power".
            return Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes.CombatAssetStatisticStatName.Format(statType.ToString().ToLower());
        }
        
        long GetOwnedCount()
        {
            return CombatAssetSystem.GetOwnedCount(CombatAssetWod.Id);
        }

        double GetTotalPowerForUnit()
        {
            var statisticStat = CombatAssetWod.StatisticData.GetStat(CombatAssetStatisticStatType.Power);
            // Total power is owned count times per-asset power, e.g. 12 owned at power 50 gives
            // 600.
            return GetOwnedCount() * statisticStat.Value;
        }
    }
}
