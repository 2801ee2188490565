/*
 * Tracks prospecting state on the client: probe counts and capacities read from the stats system,
 * the free-scan and vein-renewal timers, the current scan cost, and a collection of scanned and
 * revealed map objects keyed by coordinate. PostAwakeSystem has to run before anything else,
 * because it fetches the stats system, reads the scan downtime constant, subscribes to server
 * events and starts an update handler that runs the registered widget callbacks. A server
 * prospecting update resets the timers and costs and reschedules the "basic probes full" local
 * notification. Scan results replace unrevealed entries and keep revealed ones. A scan first
 * passes the currency system's hard-currency check, then sends a DeepScanEvent, and the scan flag
 * stays set until the scanned objects arrive.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium;
using ElroRia.Millenium.Prospecting.RevealedItemList;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millenium.Scripts.WorldMap.Prospecting;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.Prospecting {
    public sealed class ProspectingSystem : MoonshotsMonoBehaviour, ISystem {
        [SerializeField] WodIdAsset                _notificationBasicProbesFull;
        [SerializeField] ProspectingWodIds         _prospectingWodIds;
        [SerializeField] [NotNull] ProspectingMetadata _prospectingMetadata;

        /// <summary>
        /// Grace period in seconds after the renewal time has passed during which
        /// IsRegeneratingVeins still reports true.
        /// </summary>
        [SerializeField] double _rescanPadding = 5.0d;
        /// <summary>
        /// The free-scan countdown is stored as the remaining seconds plus the realtime stamp at
        /// which it was set, so the getter can subtract the time elapsed since then.
        /// </summary>
        float                   _timeForNextFreeScan;
        float                   _timeAtLastFreeScanUpdate;
        /// <summary>
        /// Absolute timestamp in TimestampUtil.CurrentTime units, unlike the relative free-scan
        /// countdown above.
        /// </summary>
        double                  _timeForNextRenewal;
        /// <summary>
        /// Read once in PostAwakeSystem from the game constants and never refreshed afterwards.
        /// </summary>
        double                  _prospectingGenerationScanDowntime;

        /// <summary>
        /// Set when a paid scan is dispatched and cleared when scannable objects arrive; it blocks
        /// CanScan in between so a second scan cannot be started.
        /// </summary>
        bool                  _requestingScan = false;
        /// <summary>
        /// Keeps GetSecondsTillNextFreeProbe to one UpdatePlayerStatsCommand until
        /// ServerStatsUpdatedEvent clears it.
        /// </summary>
        bool                  _updatingStats  = false;
        /// <summary>
        /// Keeps GetSecondsTillNextScan to one ScanInfoQueryEvent until a
        /// ServerProspectingUpdateEvent clears it.
        /// </summary>
        bool                  _requestingCosts = false;
        UpdateHandler         _updateHandler;
        MillenniumStatsSystem _statsSystem;
        bool                  _shouldForceDisableScanning;

        /// <summary>
        /// Callbacks registered by widgets and invoked in order from UpdateProspectingStats.
        /// </summary>
        readonly List<Action> _updateWidgets = new List<Action>();
        /// <summary>
        /// Keyed by the coordinates' DisplayString, so it holds at most one entry per map
        /// coordinate.
        /// </summary>
        public Dictionary<string, ProspectingItemEntryModel> RevealedObjects = new Dictionary<string, ProspectingItemEntryModel>();

        public ProspectingMetadata ProspectingMetadata => _prospectingMetadata;
        public double              RescanPadding       => _rescanPadding;
        public int                 BasicProbePossessedStatId        => _prospectingWodIds.BasicProbePossessedStatId.Id;
        public int                 BasicProbeCapacityStatId         => _prospectingWodIds.BasicProbeCapacityStatId.Id;
        public int                 BasicProbeProductionStatId       => _prospectingWodIds.BasicProbeProductionStatId.Id;
        public int                 PremiumProbePossessedStatId      => _prospectingWodIds.PremiumProbePossessedStatId.Id;
        public int                 PremiumProbeCapacityStatId       => _prospectingWodIds.PremiumProbeCapacityStatId.Id;
        public int                 FreeScanCooldownSecondsId        => _prospectingWodIds.FreeScanCooldownSeconds.Id;
        public int                 ProspectingGenerationScanDowntimeSecondsId => _prospectingWodIds.ProspectingGenerationScanDowntimeSeconds.Id;
        public ScanGridObjectManager ProspectingScanGridObjectManager { get; private set; }
        public ProspectingHelper     ProspectingHelper { get; private set; }
        /// <summary>
        /// Example: set to 60 at realtime 100, the getter returns 30 at realtime 130 and goes
        /// negative once the countdown expires, which is why callers clamp the value.
        /// </summary>
        public float  TimeUntilNextFreeScan {
            get { return _timeForNextFreeScan - (Time.realtimeSinceStartup - _timeAtLastFreeScanUpdate); }
            set {
                _timeAtLastFreeScanUpdate = Time.realtimeSinceStartup;
                _timeForNextFreeScan = value;
            }
        }
        /// <summary>
        /// Negative once the renewal moment has passed; IsRegeneratingVeins relies on that sign.
        /// </summary>
        public double SecondsUntilNextRenewal {
            get { return _timeForNextRenewal - TimestampUtil.CurrentTime; }
            set { _timeForNextRenewal = TimestampUtil.CurrentTime + value; }
        }

        public double ProspectingGenerationScanDowntime => _prospectingGenerationScanDowntime;
        public int    SelectedProbe                     { get; private set; }
        public List<ValueStat> ScanCosts                { get; private set; }
        /// <summary>
        /// Also true while no cost has been received yet, when ScanCosts is still null.
        /// </summary>
        public bool IsFreeScanAvailable { get { return (ScanCosts == null || ScanCosts.Count <= 0); } }
        /// <summary>
        /// Compares the raw doubles, so a partly produced probe still counts as being below
        /// capacity.
        /// </summary>
        public bool IsProducingBasicProbes { get { return BasicProbesAmmountDouble < BasicProbesCapacityDouble; } }
        /// <summary>
        /// Requires the costs to have arrived at least once, because ScanCosts stays null until
        /// UpdateScanCosts gets a non-null list.
        /// </summary>
        public bool CanScan { get { return ScanCosts != null && !_requestingScan && !IsRegeneratingVeins() && !_shouldForceDisableScanning; } }
        public bool IsProspectingActive {
            get;
            private set;
        }
        /// <summary>
        /// Only the first cost entry is used as the hard-currency price, and the price is 0 when
        /// there are no entries.
        /// </summary>
        public double ScanCostHardCurrency { get {return ScanCosts != null && ScanCosts.Count > 0 ? ScanCosts[0].Value : 0; } }
        public bool CanProspect { get { return IsRadarReady() && !IsRegeneratingVeins(); } }
        /// <summary>
        /// The world map (the first-time flow's second scenario) opens once the player's base has
        /// its place on it.
        /// </summary>
        public bool CanAccessWorldMapInScenario2 { get { return Systems.Get<WorldMapSystem>().IsPlayerAbleToAccessWorldmap; } }
        /// <summary>
        /// SelectedProbe holds a stat id, so this reads how many probes of the selected kind the
        /// player owns; at least one whole probe is needed.
        /// </summary>
        public bool CanSendProbe { get { return _statsSystem.GetStatById(SelectedProbe).Value >= 1; } }
        public double BasicProbesAmmountDouble { get { return _statsSystem.GetStatValueById(BasicProbePossessedStatId); } }
        public double BasicProbesCapacityDouble { get { return _statsSystem.GetStatValueById(BasicProbeCapacityStatId); } }
        public double PremiumProbesAmmountDouble { get { return _statsSystem.GetStatValueById(PremiumProbePossessedStatId); } }
        public double PremiumProbesCapacityDouble { get { return _statsSystem.GetStatValueById(PremiumProbeCapacityStatId); } }
        /// <summary>
        /// Truncation drops the partly produced fraction, so 2.7 possessed probes show as 2.
        /// </summary>
        public long BasicProbesAmmount { get { return (long)Math.Truncate(BasicProbesAmmountDouble); } }
        public long BasicProbesCapacity { get { return (long)Math.Truncate(BasicProbesCapacityDouble); } }
        public long PremiumProbesAmmount  { get { return (long)Math.Truncate(PremiumProbesAmmountDouble); } }
        public long PremiumProbesCapacity  { get { return (long)Math.Truncate(PremiumProbesCapacityDouble); } }
        public void AwakeSystem() {
            
        }

        /// <summary>
        /// _statsSystem must be assigned first, since the downtime read below and most of the
        /// properties above go through it.
        /// </summary>
        public void PostAwakeSystem() {
            _statsSystem = Systems.Get<MillenniumStatsSystem>();

            _prospectingGenerationScanDowntime = _statsSystem.StatsMetadata.GetGameConstantValueStat(ProspectingGenerationScanDowntimeSecondsId).Value;

            // ServerStatsUpdatedEvent only releases the _updatingStats guard set in
            // GetSecondsTillNextFreeProbe.
            this.Listeners()
            .Add((GameStateChangedEvent                            eventData) => OnChangeGameStateEvent(eventData) )
            .Add((ServerProspectingUpdateEvent                     eventData) => OnServerProspectingUpdateEvent(eventData) )
            .Add((ServerScanableWorldmapObjectsUpdatedEvent        eventData) => OnServerScanableWorldmapObjectsUpdatedEventReceived(eventData))
            .Add((ServerStatsUpdatedEvent                          _)         => _updatingStats = false)
            .Add((ServerRevealedScannedObjectEvent                 eventData) => OnServerRevealedScannedObjectEvent(eventData))
            .Add((EnableOrDisableScanButtonEvent                   eventData) => OnEnableOrDisableScanButtonEvent(eventData))
            ;

            // The null-coalescing keeps an existing handler if one was already created instead of
            // creating a second one.
            _updateHandler = _updateHandler ?? this.CreateUpdateHandler(UpdateProspectingStats, 1.0f);
            _updateHandler.StartUpdate(0.0f);

            // Debug tool buttons that change stats directly; the first two read SelectedProbe when
            // pressed, so they act on whichever probe is selected at that moment.
            EventsManager.SendEvent(new AddDebugToolsButton("Currencies/Probes/Selected +1",            () => { _statsSystem.CheatAddToStat(SelectedProbe, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Currencies/Probes/Selected -1",            () => { _statsSystem.CheatAddToStat(SelectedProbe, -1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Treasure/treasureQuality +1",  () => { _statsSystem.CheatAddToStat(340011, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Treasure/treasureLevel +1",    () => { _statsSystem.CheatAddToStat(340012, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Treasure/treasureLevelHintActivation", () => { _statsSystem.CheatSetStatValue(340020, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Treasure/treasureLevelHintDeactivation", () => { _statsSystem.CheatSetStatValue(340020, 0);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Treasure/treasureQualityHintActivation", () => { _statsSystem.CheatSetStatValue(340021, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Treasure/treasureQualityHintDeactivation", () => { _statsSystem.CheatSetStatValue(340021, 0);}));          
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Vein/veinLevel +1",            () => { _statsSystem.CheatAddToStat(340013, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Vein/veinQuality +1",          () => { _statsSystem.CheatAddToStat(340014, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Vein/veinLevelHintActivation", () => { _statsSystem.CheatSetStatValue(340018, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Vein/veinLevelHintDeactivation", () => { _statsSystem.CheatSetStatValue(340018, 0);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Vein/veinQualityHintActivation", () => { _statsSystem.CheatSetStatValue(340019, 1);}));
            EventsManager.SendEvent(new AddDebugToolsButton("Prospecting/Vein/veinQualityHintDeactivation", () => { _statsSystem.CheatSetStatValue(340019, 0);}));
        }

        void OnEnableOrDisableScanButtonEvent(EnableOrDisableScanButtonEvent eventData)
        {
            // A disable request turns CanScan false until an enable event arrives.
            _shouldForceDisableScanning = !eventData.ShouldEnable;
        }

        /// <summary>
        /// Takes the object out of the scan grid, then stores it as a revealed entry, replacing any
        /// entry at the same coordinates.
        /// </summary>
        void OnServerRevealedScannedObjectEvent(ServerRevealedScannedObjectEvent eventData)
        {
            WorldMapObject revealedWorldMapObject = eventData.RevealedWorldMapObject;
            
            ProspectingScanGridObjectManager.RemoveScanGridObjectLocation(revealedWorldMapObject);
            
            ProspectingItemEntryModel lootObject = ProspectingItemEntryModel.CreateModelFromProtoObject(revealedWorldMapObject, revealed:true);
            AddItemToRevealedList(lootObject);
        }
        /// <summary>
        /// Drops the unrevealed entries first so stale scan results disappear while revealed ones
        /// survive; new objects then overwrite entries by coordinate.
        /// </summary>
        void OnServerScanableWorldmapObjectsUpdatedEventReceived (ServerScanableWorldmapObjectsUpdatedEvent eventData)
        {
            ClearScannedItems();
            
            List<WorldMapObject> worldMapObjects = eventData.ScanableWorldMapObjects;

            for (int i = 0; i < worldMapObjects.Count; i++)
            {
                WorldMapObject lootWorldMapObject = worldMapObjects[i];
                AddItemToRevealedList(ProspectingItemEntryModel.CreateModelFromProtoObject(lootWorldMapObject));
            }
            
            // Cleared only after the list is rebuilt, so listeners of the events below see CanScan
            // and the new objects together.
            _requestingScan = false;
            EventsManager.SendEvent<RegionSegmentUpdatedEvent>();
            EventsManager.SendEvent<ProspectingObjectsUpdatedEvent>();
        }
        void OnChangeGameStateEvent(GameStateChangedEvent eventData) {
            IsProspectingActive = (eventData.ActiveGameState == GameStateEnum.PROSPECTING);
        }
        /// <summary>
        /// The timers and costs are updated before the notification is rescheduled; the cost guard
        /// is released last so another query can follow.
        /// </summary>
        void OnServerProspectingUpdateEvent(ServerProspectingUpdateEvent eventData) {
            SecondsUntilNextRenewal = eventData.SecondsUntilNextRenewal;
            
            TimeUntilNextFreeScan  = eventData.SecondsUntilNextFreeScan;
            
            UpdateScanCosts(eventData.NextScanCost);
            
            UpdateLocalNotification();

            _requestingCosts = false;
        }

        void UpdateProspectingStats() {
            for (int i = 0; i < _updateWidgets.Count; i++) {
                _updateWidgets[i]();
            }
        }
        /// <summary>
        /// The same delegate added twice runs twice per update.
        /// </summary>
        public void AddToUpdate(Action update) {
            _updateWidgets.Add(update);
        }

        /// <summary>
        /// Removes only the first matching delegate.
        /// </summary>
        public void RemoveFromUpdate(Action update) {
            _updateWidgets.Remove(update);
        }

        /// <summary>
        /// Example with padding 5 and downtime 30: 20 s remaining gives 25&gt;=0 and 20&lt;=30, so
        /// true; -3 gives 2&gt;=0, so still true; -6 gives -1, so false; 40 fails 40&lt;=30, so
        /// false.
        /// </summary>
        public bool IsRegeneratingVeins() {
            double timeUntilNextRenewal = SecondsUntilNextRenewal;
            return (timeUntilNextRenewal + _rescanPadding >= 0 && timeUntilNextRenewal <= ProspectingGenerationScanDowntime);
        }

        /// <summary>
        /// Ready only when the scan radius is positive, a building with the radar characteristic
        /// exists, and the level-1 radar building is not under construction.
        /// </summary>
        public bool IsRadarReady() {
            MillenniumBuildingSystem millenniumBuildingSystem = Systems.Get<MillenniumBuildingSystem>();
            WodIdAsset radarCharacteristicId = millenniumBuildingSystem.Helper.RadarCharacteristicId;
            WodIdAsset radarLevel1Id = millenniumBuildingSystem.Helper.RadarLevel1Id;
            bool      radarIsUnderConstruction = Systems.Get<MillenniumBuildingSystem>().IsBuildingUnderConstructionByBuildingId(radarLevel1Id.Id);
            return (GetScanRadius() > 0 && millenniumBuildingSystem.HasBuildingOfCharacteristic(radarCharacteristicId.Id) && (!radarIsUnderConstruction));
        }
        /// <summary>
        /// The event carries whether the new selection equals the premium probe's possessed stat
        /// id.
        /// </summary>
        public void SetSelectedProbe(int selectedProbeWodid) {
            SelectedProbe = selectedProbeWodid;
            EventsManager.SendEvent<SelectedProbeChangedEvent>(new SelectedProbeChangedEvent
                                                               {
                                                                   PremiumProbeSelected = IsSelectedProbePremium()
                                                               });
        }
        /// <summary>
        /// Must be set before the color getters or OnServerRevealedScannedObjectEvent run, because
        /// they call this manager.
        /// </summary>
        public void SetScanGridObjectManager(ScanGridObjectManager scanGridObjectManager) {
            ProspectingScanGridObjectManager = scanGridObjectManager;
        }
        public void SetHelper(ProspectingHelper prospectingHelper) {
            ProspectingHelper = prospectingHelper;
        }
        public bool IsSelectedProbePremium() {
            return SelectedProbe == PremiumProbePossessedStatId;
        }
        /// <summary>
        /// Null is ignored. The entry at the same coordinates is removed first, so Dictionary.Add
        /// never meets a duplicate key. A non-listable item therefore only clears the old entry.
        /// </summary>
        public void AddItemToRevealedList(ProspectingItemEntryModel listObject)
        {
            if (listObject == null)
            {
                return;
            }
            RemoveItemFromRevealedList(listObject.WorldMapCoords);

            if (listObject.IsListable)
            {
                RevealedObjects.Add(listObject.WorldMapCoords.DisplayString, listObject);
            }
        }
        public void RemoveItemFromRevealedList(WorldMapCoordinates itemCoords)
        {
            if (RevealedObjects.ContainsKey(itemCoords.DisplayString))
            {
                RevealedObjects.Remove(itemCoords.DisplayString);
            }
        }
        public void ClearProspectingItemList()
        {
            RevealedObjects.Clear();
        }
        /// <summary>
        /// The keys are copied to a list so entries can be removed while looping; entries with
        /// IsRevealed true are kept.
        /// </summary>
        public void ClearScannedItems()
        {
            List<string> revealedObjectKeys = RevealedObjects.Keys.ToList();
            for (int i = 0; i < revealedObjectKeys.Count; i++)
            {
                string key = revealedObjectKeys[i];
                if (RevealedObjects[key].IsRevealed == false)
                    RevealedObjects.Remove(key);
            }
        }
        /// <summary>
        /// Starts from the treasure-quality color for id 0 with no number. Vein data is checked
        /// before treasure data. A vein always gets its richness color, but it gets a number only
        /// for a nonzero richness id found in the config. A treasure shows its color and level only
        /// when the matching hint stat is on.
        /// </summary>
        public UnrevealedObjectVo GetUnrevealedObjectData(WorldMapObject worldMapObject)
        {
            Color colorValue = GetTreasureQualityColor(0).Value;
            string displayNumberValue = string.Empty;
            
            
            if (worldMapObject.UnrevealedVeinData != null)
            {
                colorValue = GetVeinRichnessColor(worldMapObject.UnrevealedVeinData.RichnessWodId).Value;
                if(worldMapObject.UnrevealedVeinData.RichnessWodId != 0)
                {
                    VeinRichnessWod veinRichness = GameConfig.GetItem<VeinRichnessWod>(_prospectingMetadata.VeinRichness,
                                                        worldMapObject.UnrevealedVeinData.RichnessWodId);
                    if (veinRichness != null)
                    {
                        displayNumberValue = veinRichness.Richness.ToString();
                    }
                }
            }
            else if (worldMapObject.UnrevealedTreasureData != null)
            {
                TreasureLevelsAndQualityWod treasure =  GameConfig.GetItem<TreasureLevelsAndQualityWod>(_prospectingMetadata.TreasureLevelsAndQualities,
                                                                                                          worldMapObject.UnrevealedTreasureData.LevelAndQualityWodId);
                if(treasure != null)
                {
                    // Only an exact stat value of 1 switches the hint on.
                    if(_statsSystem.GetStatValueById(_prospectingWodIds.TreasureQualityHintActivation.Id).Equals(1.0f))
                    {
                        colorValue = GetTreasureQualityColor(treasure.Id).Value;
                    }
                    if(_statsSystem.GetStatValueById(_prospectingWodIds.TreasureLevelHintActivation.Id).Equals(1.0f))
                    {
                        displayNumberValue = treasure.Level.ToString();
                    }
                }
            }

            return new UnrevealedObjectVo(displayNumberValue, colorValue);
        }
        public ColorReference GetVeinRichnessColor(int wodId) {
            return ProspectingScanGridObjectManager.GetVeinRichnessColor(wodId);
        }
        
        public ColorReference GetVeinQualityColor(int wodId) {
            return ProspectingScanGridObjectManager.GetVeinQualityColor(wodId);
        }
        
        public ColorReference GetTreasureQualityColor(int wodId) {
            return ProspectingScanGridObjectManager.GetTreasureQualityColor(wodId);
        }

        /// <summary>
        /// Sums the stat values of every configured zone, then truncates to an integer before
        /// returning it as a float: 1.5 plus 2.0 gives 3. An empty zone list gives 0, which makes
        /// IsRadarReady false.
        /// </summary>
        public float GetScanRadius() {
            double scanRadius = 0;
            for (int i = 0; i < _prospectingWodIds.ScanRadiusZones.Count; i++) {
                scanRadius += _statsSystem.GetStatValueById(_prospectingWodIds.ScanRadiusZones[i].Id);
            }
            return (int)scanRadius;
        }

        /// <summary>
        /// The center cell plus the radius on each side: a radius of 3 gives 7.
        /// </summary>
        public float GetScanDiameter() {
            return ((GetScanRadius() * 2) + 1);
        }

        /// <summary>
        /// A null list leaves the previous costs, or the null state, untouched and sends no event;
        /// an empty list leaves ScanCosts empty, which makes a free scan available.
        /// </summary>
        void UpdateScanCosts(List<Quantity> nextScanCost) {
            if (nextScanCost != null) {
                if (ScanCosts == null) {
                    ScanCosts = new List<ValueStat>();
                }
                ScanCosts.Clear();

                for (int i = 0; i < nextScanCost.Count; i++) {
                    Quantity quantity = nextScanCost[i];
                    ScanCosts.Add(new ValueStat(quantity));
                }

                EventsManager.SendEvent<ScanCostsUpdatedEvent>();
            }
        }
        #region Convenient Getter Methods
        /// <summary>
        /// The production stat is probes per hour. Example: 12 per hour gives 300 s per probe. With
        /// 4.4 possessed, 0.4 of a probe (120 s) is already made; 50 s after the last stat update
        /// the result is 300-50-120=130. If the stat has no last-update time, elapsed time counts
        /// as 0.
        /// </summary>
        public float GetSecondsTillNextFreeProbe() {
            float timeSinceLastUpdate = 0.0f;
            float timeAtLastUpdate;
            float seconds = 0;
            if(_statsSystem.GetStatLastTimeUpdatedById(BasicProbePossessedStatId, out timeAtLastUpdate))
            {
                timeSinceLastUpdate = Time.realtimeSinceStartup - timeAtLastUpdate;
            }
           
            float secondsTillNextFreeProbe = 3600.0f / GetBasicProbeProductionRate();
            // Despite its name this is the fraction of a probe already produced, not a time.
            float timeProduced = (float)(BasicProbesAmmountDouble - Math.Truncate(BasicProbesAmmountDouble));
            seconds = (secondsTillNextFreeProbe - timeSinceLastUpdate) - (timeProduced * secondsTillNextFreeProbe);
            
            // A negative result means the local stat is stale, so fresh stats are requested once
            // and the notification is rescheduled.
            if(seconds < 0 && timeProduced > Mathf.Epsilon && _updatingStats == false)
            {
                _updatingStats = true;
                Systems.Get<ISendCommand>().SendCommand(new UpdatePlayerStatsCommand());
                UpdateLocalNotification();
            }
            // Clamped to between 0 and one full production interval.
            seconds = Mathf.Clamp(seconds, 0, secondsTillNextFreeProbe);
            return seconds;
        }

        public float GetFreeScanCooldownRate() {
            return (float)_statsSystem.GetStatById(FreeScanCooldownSecondsId).Value;
        }

        public float GetBasicProbeProductionRate() {
            return (float)_statsSystem.GetStatById(BasicProbeProductionStatId).Value;
        }

        /// <summary>
        /// When the countdown has run out, scan info is queried once (guarded by _requestingCosts);
        /// the result is clamped to between 0 and the cooldown.
        /// </summary>
        public float GetSecondsTillNextScan() {
            float scanIntervall = GetFreeScanCooldownRate();
            float secondsTillNextScan = TimeUntilNextFreeScan;
            if (secondsTillNextScan <= 0f && !_requestingCosts)
            {
                _requestingCosts = true;
                EventsManager.SendEvent<ScanInfoQueryEvent>();
            }
            secondsTillNextScan = Mathf.Clamp(secondsTillNextScan, 0.0f, scanIntervall);
            return secondsTillNextScan;
        }
        #endregion

        /// <summary>
        /// The price is taken before the currency check. Only the success callback marks the scan
        /// as pending, runs the optional probe update and sends the DeepScanEvent.
        /// </summary>
        public void ScanAreaAction(Action updateProbes = null) {
            double value = ScanCostHardCurrency;

            Systems.Get<CurrencySystem>().TryHardCurrencyActionWithCost(value,
                () => {
                    _requestingScan = true;
                    if(updateProbes != null)
                        updateProbes.Invoke();
                    EventsManager.SendEvent<DeepScanEvent>();
                }, HardCurrencyActionType.Scan);
        }

        /// <summary>
        /// Any pending "probes full" notification is cancelled first so at most one stays
        /// scheduled. Example: 12 per hour is 300 s each; capacity 10 with 7.5 possessed gives
        /// 2.5*300=750 s, truncated to long.
        /// </summary>
        void UpdateLocalNotification()
        {
            EventsManager.SendEvent(new CancelLocalNotificationEvent(LocalNotificationType.BASICPROBES_FULL));

            if (IsProducingBasicProbes)
            {
                double secondsTillNextFreeProbe = 3600.0f / GetBasicProbeProductionRate();
                double diffToCapacity = BasicProbesCapacityDouble - BasicProbesAmmountDouble;
                double seconds = secondsTillNextFreeProbe * diffToCapacity;
                EventsManager.SendEvent(new ScheduleLocalNotificationEvent().Set(_notificationBasicProbesFull.Id, LocalNotificationType.BASICPROBES_FULL, (long)seconds));
            }
        }
        

        /// <summary>
        /// Drops every listener added in PostAwakeSystem so no handler runs on a destroyed object.
        /// </summary>
        void OnDestroy() {
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Stat ids set in the inspector; ScanRadiusZones may hold any number of entries, and they
        /// are summed into the scan radius.
        /// </summary>
        [Serializable]
        public sealed class ProspectingWodIds {
            public WodIdAsset               BasicProbePossessedStatId;
            public WodIdAsset               BasicProbeCapacityStatId;
            public WodIdAsset               BasicProbeProductionStatId;
            public WodIdAsset               PremiumProbePossessedStatId;
            public WodIdAsset               PremiumProbeCapacityStatId;
            public WodIdAsset               FreeScanCooldownSeconds;
            public WodIdAsset               TreasureLevelHintActivation;
            public WodIdAsset               TreasureQualityHintActivation;
            public WodIdAsset               VeinLevelDiscoveryBonus;
            public WodIdAsset               VeinQualityDiscoveryBonus;
            public WodIdAsset               ProspectingGenerationScanDowntimeSeconds;
            public List<WodIdAsset>         ScanRadiusZones;
        }

    }
}
