/*
 * A building-screen tab showing prospecting status in four stat entries: scan area, basic probes,
 * premium probes, and a satellite entry whose button navigates to prospecting. InitializeData asks
 * for scan info unless the building is still under its first construction. It then spawns the
 * entries in order and fills them. While listeners are attached, UpdateContent is registered with
 * the prospecting system's update callbacks, so each entry's text, style and button state are
 * recomputed from the system's current values.
 */
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Prospecting
{
    public class BuildingRadarScanTab : TabWidget<BuildingScreenParameters>
    {
        #region Localization Keys
        /// <summary>
        /// These keys are resolved through Text; the two "ready in" keys take a formatted time
        /// string as their argument.
        /// </summary>
        [Header("Localization Keys")]
        [SerializeField]
        protected LocalizationKey SatelliteRecalibratingKey;

        [SerializeField]
        protected LocalizationKey SatelliteReadyKey;

        [SerializeField]
        protected LocalizationKey SatelliteReadyInKey;

        [SerializeField]
        protected LocalizationKey ProbeReadyInKey;
        #endregion

        #region Inspector

        [Space(10)]
        [SerializeField]
        private TextStyleConfig _titleStyleDefault;

        /// <summary>
        /// Title style used while the satellite is recalibrating; _titleStyleDefault is used when
        /// it is ready.
        /// </summary>
        [SerializeField]
        private TextStyleConfig _titleStyleRed;
        
        [SerializeField]
        [SlotConstrain(typeof(StatEntry))]
        protected StatEntrySlotContent ScanArea;

        [SerializeField]
        [SlotConstrain(typeof(StatEntry))]
        protected StatEntrySlotContent BasicProbes;

        [SerializeField]
        [SlotConstrain(typeof(StatEntry))]
        protected StatEntrySlotContent PremiumProbes;
        
        [SerializeField]
        [SlotConstrain(typeof(StatEntry))]
        protected StatEntrySlotContent Satellite;

        #endregion

        #region Fields
        private ProspectingSystem _prospectingSystem;
        private LocalizationSystem _localizationSystem;
        #endregion

        #region Public Methods
        /// <summary>
        /// These values are read from the prospecting system on every access; nothing is cached
        /// here.
        /// </summary>
        public long BasicProbesAmmount => _prospectingSystem.BasicProbesAmmount;

        public long BasicProbesCapacity => _prospectingSystem.BasicProbesCapacity;

        public long PremiumProbesAmmount => _prospectingSystem.PremiumProbesAmmount;

        #endregion

        #region Protected Methods

        protected override void Awake()
        {
            base.Awake();

            _prospectingSystem = Systems.Get<ProspectingSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();
        }

        protected override IPromise InitializeData()
        {
            var isBuildingUnderFirstConstruction = Systems.Get<BuildingSystem>().IsBuildingUnderFirstConstruction(Model.BuildingSlotId);
            if (!isBuildingUnderFirstConstruction)
            {
                // Scan info is queried with no event object, and only for buildings that have
                // finished their first construction.
                EventsManager.SendEvent<ScanInfoQueryEvent>(null);
            }

            // Set before the satellite entry spawns, so it is already in the parameters handed to
            // the spawned entry.
            Satellite.Parameters.ButtonAction = OnScanPressed;

            // Each step starts after the previous one resolves, so the entries appear in this
            // order and PostConstruct runs only after all four exist, which its As<StatEntry>
            // calls need.
            return Promise.Sequence(
                    () => base.InitializeData(),
                    // Spawn Scan Area
                    () => SpawnContentInLayout(ScanArea, ScanArea.Parameters),
                    // Spawn Basic Probes
                    () => SpawnContentInLayout(BasicProbes, BasicProbes.Parameters),
                    // Spawn Premium Probes
                    () => SpawnContentInLayout(PremiumProbes, PremiumProbes.Parameters),
                    // Spawn Satellite
                    () => SpawnContentInLayout(Satellite, Satellite.Parameters)
                ).Then(PostConstruct);
        }

        private void PostConstruct()
        {
            // Selects index 0 on the basic probes entry before the first fill.
            BasicProbes.As<StatEntry>().OnIndexChanged(0);

            UpdateContent();
        }

        /// <summary>
        /// Navigates to prospecting through a GoTo event with argument 0.
        /// </summary>
        private void OnScanPressed()
        {
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToProspecting, 0));
        }

        private string Text(LocalizationKey key, params object[] args)
        {
            return _localizationSystem.Text(key, args);
        }

        private void UpdateContent()
        {
            UpdateProbeEntries();

            UpdateSatelliteEntry();

            // Two decimals, e.g. a diameter of 12.5 shows as "12.50", with separators from the
            // current culture.
            ScanArea.Parameters.Description = $"{_prospectingSystem.GetScanDiameter():N2}";
            ScanArea.As<StatEntry>().UpdateData(ScanArea.Parameters);
        }

        private void UpdateSatelliteEntry()
        {
            // The satellite counts as recalibrating whenever no free scan is available.
            var requiresRecalibration = !_prospectingSystem.IsFreeScanAvailable;

            Satellite.Parameters.Title = requiresRecalibration ? Text(SatelliteRecalibratingKey) : Text(SatelliteReadyKey);
            Satellite.Parameters.TitleStyleConfig = requiresRecalibration ? _titleStyleRed : _titleStyleDefault;
            // Seconds are truncated before formatting, e.g. 125.9 becomes 125; the description is
            // cleared once the satellite is ready.
            Satellite.Parameters.Description = requiresRecalibration  ? Text(SatelliteReadyInKey, ((int)_prospectingSystem.GetSecondsTillNextScan()).ToTimeString()) : null;

            // Button state comes from CanProspect alone, so the button can be enabled while the
            // satellite is recalibrating.
            Satellite.Parameters.ButtonIsEnabled = _prospectingSystem.CanProspect;

            Satellite.As<StatEntry>().UpdateData(Satellite.Parameters);
        }

        private void UpdateProbeEntries()
        {
            var probeIsAvailable = _prospectingSystem.IsProducingBasicProbes;
            // The countdown is shown only while basic probes are being produced; otherwise the
            // description is cleared.
            BasicProbes.Parameters.Description = probeIsAvailable ? Text(ProbeReadyInKey, ((int)_prospectingSystem.GetSecondsTillNextFreeProbe()).ToTimeString()) : null;

            // Amount over capacity without decimals, e.g. 3 and 10 give "3/10".
            BasicProbes.Parameters.StatCount = $"{BasicProbesAmmount:N0}/{BasicProbesCapacity:N0}";
            PremiumProbes.Parameters.StatCount = $"{PremiumProbesAmmount:N0}";

            BasicProbes.As<StatEntry>().UpdateData(BasicProbes.Parameters);
            PremiumProbes.As<StatEntry>().UpdateData(PremiumProbes.Parameters);
        }

        protected override void AddListeners()
        {
            // Must be matched by RemoveListeners, which removes the same method, or UpdateContent
            // keeps running after the tab closes.
            _prospectingSystem.AddToUpdate(UpdateContent);

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            _prospectingSystem.RemoveFromUpdate(UpdateContent);

            base.RemoveListeners();
        }
        #endregion
    }
}
