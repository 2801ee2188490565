/*
 * Renders one player profile stat row: a localized, optionally indented title and a list of value
 * labels. The model carries either a single ValueStat, which gives one label that may become a
 * live countdown, or a DisplayEntry with several StatDisplayInfos. Each of those is compared with
 * its initial value and colored green or red. UpdateComponentsParameters fills the slot parameters
 * and UpdateComponentsData pushes them to widgets already spawned. The UpdateHandler made in Awake
 * drives UpdateTime, which shares _timeDisplayInfo and _timeLabelParameters with UpdateTimeStat;
 * OnDataChanged and RemoveListeners stop it.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile
{
    [System.Serializable]
    public class PlayerProfileStatEntryParameters : WidgetParameters
    {
        public IValueStat ValueStat;

        public ProfileStatsAndBoostsWod ProfileStatWod;

        public StatDisplayEntry DisplayEntry;
    }

    [System.Serializable]
    public class PlayerProfileStatEntry : ListEntry<PlayerProfileStatEntryParameters>
    {
        [UnityEngine.SerializeField][SlotConstrain(typeof(LabelWidget))]         protected LabelSlotContent StatTitle;
        [UnityEngine.SerializeField][SlotConstrain(typeof(EntryList))]           protected EntryListSlotContent StatValues;
        [UnityEngine.SerializeField][SlotConstrain(typeof(LabelWidget)), UnityEngine.Serialization.FormerlySerializedAs("StatDisplay")]          protected LabelSlotContent Default;
        [UnityEngine.SerializeField] protected TextStyleConfig Green;
        [UnityEngine.SerializeField] protected TextStyleConfig Red;

        [UnityEngine.SerializeField] private Widget _entryPrefab;
        [UnityEngine.SerializeField] private System.Collections.Generic.List<LocalizationKey> _timeKeys;
        [UnityEngine.SerializeField] private LocalizationKey _unknownKey;

        private PlayerProfileSystem _playerProfileSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        private PELSALIA.Millennium.Affixes _affixes;
        private LabelParameters _timeLabelParameters;
        private PELSALIA.Millennium.StatDisplayInfo _timeDisplayInfo;
        private UpdateHandler _updateHandler;

        private PELSALIA.Millennium.StatFormattingHelper _formattingHelper;

        protected override void Awake()
        {
            _playerProfileSystem = Systems.Get<PlayerProfileSystem>();
            // The handler calls UpdateTime while it is started. UpdateTimeStat starts it, and
            // UpdateTime, OnDataChanged and RemoveListeners stop it.
            _updateHandler = this.CreateUpdateHandler(UpdateTime, 1);
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _affixes = Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes;
            _formattingHelper = Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>().StatFormattingHelper;

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // The slot parameters must be filled before the slots are spawned with them below.
            UpdateComponentsParameters();

            return Moonshots.Shared.Promise.All(base.InitializeData(),
                                                SpawnContentInLayout(StatTitle, StatTitle.Parameters),
                                                SpawnContentInLayout(StatValues, StatValues.Parameters));
        }

        public override void Dispose()
        {
            // Releases the countdown state shared between UpdateTimeStat and UpdateTime.
            _timeLabelParameters = null;
            _timeDisplayInfo = null;

            base.Dispose();
        }

        protected override void RemoveListeners()
        {
            _updateHandler.StopUpdate();

            base.RemoveListeners();
        }

        protected override IPromise OnDataChanged()
        {
            // Stopped first so an earlier countdown no longer writes into label parameters that
            // are about to be replaced. UpdateStatValuesParameters may start it again for the new
            // data.
            _updateHandler.StopUpdate();

            //...Update components parameters and values...
            UpdateComponentsParameters();

            // The widgets already exist here, so the new parameters are pushed with UpdateData
            // instead of spawning again.
            UpdateComponentsData();

            return base.OnDataChanged();
        }

        private void UpdateComponentsParameters()
        {
            // The title always comes from ProfileStatWod.Name, even when a DisplayEntry is
            // present.
            string degreeText = _localizationSystem.Text(_affixes.Name.Format(Model.ProfileStatWod.Name));
            // The indentation lookup uses the DisplayEntry's StatId when there is one, otherwise
            // the wod's own Id.
            var id = (Model.DisplayEntry != null) ? Model.DisplayEntry.StatId : Model.ProfileStatWod.Id;
            PELSALIA.Millennium.ProfileStatsAndBoostsWod profileStatsAndBoostsWod = _playerProfileSystem.GetProfileStatById(id);
            if (profileStatsAndBoostsWod != null && !string.IsNullOrEmpty(profileStatsAndBoostsWod.Indentation))
            {
                string indentationText = _localizationSystem.Text(profileStatsAndBoostsWod.Indentation);
                // The localized indentation acts as a format string around the title: with
                // indentation text "  {0}" and title "Speed" the result is "  Speed".
                degreeText = string.Format(indentationText, degreeText);
            }
            StatTitle.Parameters.LocalizedText = degreeText;
            UpdateStatValuesParameters();
        }

        private void UpdateComponentsData()
        {
            StatTitle.As<LabelWidget>().UpdateData(StatTitle.Parameters);
            StatValues.As<EntryList>().UpdateData(StatValues.Parameters);
        }
        protected void UpdateStatValuesParameters()
        {
            // Fresh lists on each call, so a data change replaces the entries instead of appending
            // to them. The two lists stay parallel, one prefab per parameters object.
            StatValues.Parameters.EntriesParameters = new System.Collections.Generic.List<object>();
            StatValues.Parameters.EntryPrefabs = new System.Collections.Generic.List<Widget>();
            
            if (Model.DisplayEntry == null)
            {
                // Cloned so each label can change its text and style without touching the Default
                // slot's template.
                LabelParameters labelParameters = Default.Parameters.Clone();
                labelParameters.LocalizedText = _localizationSystem.FormattedNumber(Model.ValueStat.Value, Model.ProfileStatWod.Format);
                var formatter = new ElroRia.Millennium.Stats.StatFormatter();
                formatter.SetFormat(Model.ProfileStatWod.Format);
                // A separate StatDisplayInfo, so the countdown in UpdateTime lowers this object's
                // Value and never Model.ValueStat.
                var displayInfo = new StatDisplayInfo
                {
                    Value = Model.ValueStat.Value,
                    Formatter = formatter
                };
                // May replace the text with the unknown key for a zero duration, or register this
                // label for the countdown. Formats that are not time formats keep the text set
                // above.
                UpdateTimeStat(displayInfo, ref labelParameters);
                // One prefab is added beside the single label, so EntryPrefabs and
                // EntriesParameters each hold one item.
                StatValues.Parameters.EntriesParameters.Add(labelParameters);
                StatValues.Parameters.EntryPrefabs.Add(_entryPrefab);
                return;
            }

            // One label per DisplayInfo, in list order. These labels are formatted once and never
            // pass through UpdateTimeStat.
            for (int i = 0; i < Model.DisplayEntry.DisplayInfos.Count; i++)
            {
                StatDisplayInfo statDisplayInfo = Model.DisplayEntry.DisplayInfos[i];
                LabelParameters labelParameters = Default.Parameters.Clone();
                // Comparison takes the formatter's value direction into account, so a lower value
                // can count as Better; Equal keeps the default text style.
                var compareStatValues = _formattingHelper.Compare(statDisplayInfo.Value, statDisplayInfo.InitValue, statDisplayInfo.Formatter.ValueDirection);
                if(compareStatValues != ElroRia.Millennium.Stats.StatComparison.Equal)
                {
                    // Better gives Green; any other result that is not Equal gives Red.
                    labelParameters.TextStyle = (compareStatValues == ElroRia.Millennium.Stats.StatComparison.Better) ? Green : Red;
                }
                labelParameters.LocalizedText = _formattingHelper.Text(statDisplayInfo.Value, statDisplayInfo.Formatter);
                StatValues.Parameters.EntriesParameters.Add(labelParameters);
                StatValues.Parameters.EntryPrefabs.Add(_entryPrefab);
            }
        }
        protected void UpdateTimeStat(PELSALIA.Millennium.StatDisplayInfo displayInfo, ref LabelParameters labelParameters)
        {
            // A stat counts as time when its formatter's format string equals the Key of one of
            // the configured _timeKeys.
            if (_timeKeys.Exists(key => key.Key == displayInfo.Formatter.Format()))
            {
                // A zero duration shows the unknown text at once instead of starting a countdown.
                if (!displayInfo.Value.Approximately(0))
                {
                    _timeDisplayInfo = displayInfo;
                    // Same object that is added to EntriesParameters afterwards, so UpdateTime can
                    // change its text in place.
                    _timeLabelParameters = labelParameters;
                    _updateHandler.StartUpdate();
                }
                else
                {
                    labelParameters.LocalizedText = _localizationSystem.Text(_unknownKey);
                }
            }
        }
        protected void UpdateTime()
        {
            // Counts down by the handler's elapsed time: with 90 left and 1 elapsed, 89 is
            // formatted. Reaching 0 or below stops the handler and shows the unknown text.
            _timeDisplayInfo.Value -= _updateHandler.ElapsedTime;
            if (_timeDisplayInfo.Value <= 0)
            {
                _updateHandler.StopUpdate();
                _timeLabelParameters.LocalizedText = _localizationSystem.Text(_unknownKey);
            }
            else
            {
                _timeLabelParameters.LocalizedText = _localizationSystem.FormattedNumber(_timeDisplayInfo.Value, _timeDisplayInfo.Formatter.Format());
            }
            // Pushes the whole list again so the changed label text reaches the widget.
            StatValues.As<EntryList>().UpdateData(StatValues.Parameters);
        }
    }
}
