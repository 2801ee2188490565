/*
 * Lets the player choose which owned units go on a march, then validates and sends it.
 * InitializeData picks the setup type (military, mining or delivery), sorts the units, works out
 * the march capacity and builds the entry lists, then spawns the widgets in a fixed order. After
 * that, events drive all updates: unit quantity changes, the fill or reset button, and server and
 * hero updates. Each of them edits the shared `_marchModel`, the selected miner and military
 * counts and `UnitSlotsLeft`, then broadcasts `MarchSetupUpdatedEvent`. `QueueMax` and `QueueZero`
 * set `_updating`, and quantity events that arrive while it is set are ignored. Deploy hands the
 * model to `ValidateMarch`, and its callback sends the march and closes the screen.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millennium.Buffs;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.UI.Widgets.Screens;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace PELSALIA.Millennium {
    /// <summary>
    /// Everything it edits lives in `Model.MarchSetupModel`, which it changes in place and
    /// broadcasts after each change.
    /// </summary>
    public class MarchSetupScreen : ScreenWidget<MarchSetupScreenParameters> {
        /// <summary>
        /// Interval passed to `CreateUpdateHandler` in `CheckTarget` for the periodic travel time
        /// refresh.
        /// </summary>
        const float UPDATE_FREQUENCY = 1f;
        /// <summary>
        /// Index into a header's `Texts` that holds the selected unit count text, filled by
        /// `UpdateUnitCount`.
        /// </summary>
        const int UNITS_INDEX = 0;
        /// <summary>
        /// Index into `MinerHeader`'s `Texts` that holds the synergy text, filled by
        /// `UpdateSynergy`.
        /// </summary>
        const int SYNERGY_INDEX = 1;

        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBar))]
        protected SlotContent TitleBar;

        /// <summary>
        /// `GetHeaderSlotContent` spawns one of `Header`, `DeliveryHeader` or `MiningHeader`,
        /// according to the setup type.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(MarchSetupHeader))]
        protected SlotContent Header;

        [SerializeField]
        [SlotConstrain(typeof(MarchSetupHeader))]
        protected SlotContent DeliveryHeader;

        [SerializeField]
        [SlotConstrain(typeof(MarchSetupHeader))]
        protected SlotContent MiningHeader;

        /// <summary>
        /// Rebuilt by `UpdateEntryListParameters` and `QueueMax`, with one entry for each owned
        /// unit type of the miner class.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent MinerList;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent MilitaryList;

        /// <summary>
        /// Holds at most one entry, a heal or a train shortcut, chosen by
        /// `UpdateButtonListParameters`.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent ButtonList;

        /// <summary>
        /// Holds one entry only while the beginner's boost is active.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent BoostList;

        [SerializeField]
        [SlotConstrain(typeof(MarchCommanderEntry))]
        protected SlotContent CommanderEntry;

        [SerializeField]
        [SlotConstrain(typeof(MarchHeaderEntry))]
        protected MarchHeaderEntrySlotContent MilitaryHeader;

        [SerializeField]
        [SlotConstrain(typeof(MarchHeaderEntry))]
        protected MarchHeaderEntrySlotContent MinerHeader;

        [SerializeField]
        [SlotConstrain(typeof(MarchHeaderEntry))]
        protected MarchHeaderEntrySlotContent CommanderHeader;

        /// <summary>
        /// One button that toggles between filling the march and resetting it, as `_queueMax` says.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ActionQueueMax;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ActionDeploy;

        /// <summary>
        /// Shown only when there are no units to pick and the setup is not a delivery.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent NoUnitsText;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ActionTrain;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ActionHeal;

        [SerializeField]
        GenericDialogData _heroNotAssigned;

        [SerializeField]
        LocalizationKey _title;

        [SerializeField]
        LocalizationKey _synergyDeliveryKey;

        [SerializeField]
        LocalizationKey _synergyGatheringKey;

        [SerializeField]
        LocalizationKey _synergyFormatKey;

        [SerializeField]
        LocalizationKey _btnQueueMax;

        [SerializeField]
        LocalizationKey _btnReset;

        [SerializeField]
        LocalizationKey _btnQueueMiners;

        [SerializeField]
        LocalizationKey _btnQueueTroops;

        /// <summary>
        /// Stat id whose value is the base carry capacity added in `QueueMax` for deliveries.
        /// </summary>
        [SerializeField]
        WodIdAsset _convoyLoadCapacity;

        /// <summary>
        /// Class id that splits miners from military units in every filter, count and sort in this
        /// class.
        /// </summary>
        [SerializeField]
        WodIdAsset _unitMinerClass;

        [SerializeField]
        protected UnitClassPriorityDictionary _unitClassPriority;

        [SerializeField]
        LocalizationKey _noUnitsTrainText;

        [SerializeField]
        LocalizationKey _noUnitsHealText;

        UnitsSystem _unitsSystem;
        MillenniumBuildingSystem _buildingSystem;
        MillenniumLocalizationSystem _localizationSystem;
        MarchSystem _marchSystem;
        StatsSystem _statsSystem;

        /// <summary>
        /// Unit types in display order from `GetSortedUnits`; it is rebuilt whenever units update.
        /// </summary>
        List<UnitWod> _unitWods;

        MarchSetupModel _marchModel;

        /// <summary>
        /// Zero means no world map object is watched for attacks.
        /// </summary>
        long _targetWorldMapObjectId;
        /// <summary>
        /// Selected counts for each group, kept in step with `_marchModel.Units`.
        /// </summary>
        long _minerCount;
        long _militaryCount;
        /// <summary>
        /// Owned counts for each group, summed in `UpdateUnitTotal`; `UpdateQueueMaxButton`
        /// compares them with the selected counts.
        /// </summary>
        long _minerTotal;
        long _militaryTotal;
        /// <summary>
        /// Its `CurrentValue` caps the resource amount that `QueueMax` loads on a delivery.
        /// </summary>
        ResourceModel _ubModel;

        /// <summary>
        /// Set only when the target march has movement and duration data; stopped in
        /// `RemoveListeners`.
        /// </summary>
        UpdateHandler _updateHandler;
        /// <summary>
        /// True while `QueueMax` or `QueueZero` runs, so quantity change events are ignored in that
        /// time.
        /// </summary>
        bool _updating;
        /// <summary>
        /// True means the next press of the queue button fills the march; false means it resets it.
        /// </summary>
        bool _queueMax;
        /// <summary>
        /// Fixed at initialization: true only for the Military setup type.
        /// </summary>
        bool _military;
        /// <summary>
        /// Multiplier that starts at 1; the text shows `_synergy - 1`.
        /// </summary>
        double _synergy;

        /// <summary>
        /// Sets up the model and the parameters first, then spawns all widgets in one promise
        /// sequence, and only after that sets visibility, since `UpdateContent` needs the spawned
        /// widgets.
        /// </summary>
        protected override IPromise InitializeData() {
            _unitsSystem = Systems.Get<UnitsSystem>();
            _buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _marchSystem = Systems.Get<MarchSystem>();
            _statsSystem = Systems.Get<StatsSystem>();
            _ubModel = Systems.Get<MillenniumStatsSystem>().Vip;
            // Starts in the fill state, so the first press queues units.
            _queueMax = true;
            _synergy = 1d;

            _marchModel = Model.MarchSetupModel;
            // The setup type has to be set before `_military`, the sort order and the header
            // choice read it.
            _marchModel.MarchSetupType = GetMarchSetupType();
            _military = _marchModel.MarchSetupType == MarchSetupType.Military;
            // `UpdateUnitTotal` and the entry list builders both iterate `_unitWods`, so it is
            // sorted first.
            _unitWods = GetSortedUnits(_military);

            UpdateUnitTotal();

            // Nothing is counted as selected yet, so the slots left start equal to the full
            // capacity.
            _marchModel.UnitSlotsLeft = _marchModel.MarchCapacity = GetMarchCapacity();

            // May send a world map query and start the periodic travel time handler.
            CheckTarget();

            // The travel time text goes into the deploy button's parameters before that button
            // spawns.
            ActionDeploy.Parameters.OptionalInlineText = _marchSystem.MarchMovementHelper.GetTravelTime(_marchModel).ToTimeString();

            // When a `DeploymentInfoUpdatedEvent` arrives, its handler recounts the selection and
            // broadcasts the model.
            EventsManager.SendEvent(new DeploymentInfoQueryEvent().Set(Systems.Get<AccountSystem>().BaseId));

            ActionQueueMax.Parameters.Action = OnQueueMaxButtonPressed;
            ActionDeploy.Parameters.Action = OnDeployButtonPressed;
            ActionTrain.Parameters.Action = OnTrainButtonPressed;
            ActionHeal.Parameters.Action = OnHealButtonPressed;

            bool hasMilitary;
            bool hasMiners;

            // `hasMilitary` and `hasMiners` come back true only if their group has at least one
            // owned unit type.
            UpdateEntryListParameters(ref MilitaryList, unitWod => unitWod.TargetClassWodId != _unitMinerClass.Id, out hasMilitary);
            UpdateEntryListParameters(ref MinerList, unitWod => unitWod.TargetClassWodId == _unitMinerClass.Id, out hasMiners);

            UpdateButtonListParameters(hasMilitary || hasMiners);
            UpdateBoostListParameters();

            // `Promise.Sequence` runs these in list order, so this order is the layout order; the
            // base initialization runs first.
            List<Func<IPromise>> functions = new List<Func<IPromise>>() {
                () => base.InitializeData(),
                () => SpawnContentInLayout(TitleBar, null),
                () => SpawnContentInLayout(GetHeaderSlotContent(), new MarchSetupHeaderParameters {
                    MarchSetupModel = _marchModel
                }),
                () => SpawnContentInLayout(CommanderHeader, CommanderHeader.Parameters),
                () => SpawnContentInLayout(CommanderEntry, new MarchCommanderEntryParameters {
                    MarchSetupModel = _marchModel
                }),
                () => SpawnContentInLayout(NoUnitsText, NoUnitsText.Parameters),
                () => SpawnContentInLayout(ActionQueueMax, ActionQueueMax.Parameters),
                () => SpawnContentInLayout(ActionDeploy, ActionDeploy.Parameters),
                () => SpawnContentInLayout(ActionTrain, ActionTrain.Parameters),
                () => SpawnContentInLayout(ActionHeal, ActionHeal.Parameters),
                () => SpawnContentInLayout(BoostList, BoostList.Parameters),
            };

            // Header count texts are filled before the headers spawn; the counts are zero on a
            // fresh screen and after `Dispose`.
            MilitaryHeader.Parameters.Texts[UNITS_INDEX].LocalizedText = MilitaryHeader.Parameters.Texts[UNITS_INDEX].LocId.Text(_militaryCount);
            MinerHeader.Parameters.Texts[UNITS_INDEX].LocalizedText = MinerHeader.Parameters.Texts[UNITS_INDEX].LocId.Text(_minerCount);

            // The group that matches the setup type spawns first. For example, a Military setup
            // gives MilitaryHeader, MilitaryList, MinerHeader, MinerList.
            InitializeList(ref functions, _military ? MilitaryHeader : MinerHeader, _military ? MilitaryList : MinerList);
            InitializeList(ref functions, _military ? MinerHeader : MilitaryHeader, _military ? MinerList : MilitaryList);

            // The heal or train shortcut list comes after both unit groups.
            functions.Add(() => SpawnContentInLayout(ButtonList, ButtonList.Parameters));

            return Promise.Sequence(functions).Then(() => UpdateContent(hasMilitary, hasMiners));
        }

        /// <summary>
        /// Opens the first constructed hospital found; the heal controls are only offered or made
        /// interactable when such a hospital exists.
        /// </summary>
        void OnHealButtonPressed() {
            EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(GetAnyConstructedHospitalBuildingSlotWodId()));
        }

        /// <summary>
        /// Puts back the fill state, zero counts and visible deploy, queue and no-units widgets
        /// that `UpdateContent` and `QueueMax` may have changed.
        /// </summary>
        public override void Dispose() {
            _queueMax = true;
            _minerCount = _militaryCount = 0;
            SetActive(ActionDeploy);
            SetActive(ActionQueueMax);
            SetActive(NoUnitsText);
            base.Dispose();
        }

        /// <summary>
        /// Runs after the widgets exist, so the title bar, synergy text and queue button can be set
        /// directly.
        /// </summary>
        public override void OnInitialized() {
            base.OnInitialized();

            TitleBar.As<ScreenTitleBar>().SetTitle(_title.Text());
            UpdateSynergy();
            UpdateQueueMaxButton();
        }

        protected override void AddListeners() {
            this
                .Listeners().Add<UnitsUpdatedEvent>(OnUnitsUpdatedEvent)
                .Add<MarchUnitQuantityChangedEvent>(OnMarchUnitQuantityChangedEvent)
                .Add<MarchResourceQuantityChangedEvent>(OnMarchResourceQuantityChangedEvent)
                .Add<ServerWorldMapObjectQueryEvent>(OnServerWorldMapObjectQueryEvent)
                .Add<DeploymentInfoUpdatedEvent>(OnDeploymentInfoUpdatedEvent)
                .Add<HeroStatusUpdatedEvent>(OnHeroStatusUpdatedEvent)
                .Add<ServerBaseDefenseCapacityUpdateEvent>(OnServerBaseDefenseCapacityUpdateEvent)
                .Add<MarchHeroChangedEvent>(OnMarchHeroChangedEvent)
                .Add<ScrollMarchSetupScreenToRelativePositionEvent>(OnScrollMarchSetupScreenToRelativePositionEvent)
                .Add<UnitsHospitalizedUpdatedEvent>(OnUnitsHospitalizedUpdatedEvent);
        }

        /// <summary>
        /// A change in hospitalized units gets the same full refresh as a units update; the
        /// argument is not read there.
        /// </summary>
        void OnUnitsHospitalizedUpdatedEvent(UnitsHospitalizedUpdatedEvent unitsHospitalizedUpdatedEvent) {
            OnUnitsUpdatedEvent(null);
        }

        /// <summary>
        /// The update handler is stopped first, so the travel time refresh cannot run once
        /// listeners are gone.
        /// </summary>
        protected override void RemoveListeners() {
            if (_updateHandler != null) {
                _updateHandler.StopUpdate();
            }

            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// The header goes in before its list, so each group's header sits above its entries.
        /// </summary>
        void InitializeList(ref List<Func<IPromise>> functions, MarchHeaderEntrySlotContent header, EntryListSlotContent entryList) {
            functions.Add(() => SpawnContentInLayout(header, header.Parameters));
            functions.Add(() => SpawnContentInLayout(entryList, entryList.Parameters));
        }

        /// <summary>
        /// Shows a slot's widget by default; pass false to hide it.
        /// </summary>
        static void SetActive(SlotContent slotContent, bool active = true) {
            slotContent.As<Widget>().Visible = active;
        }

        /// <summary>
        /// A delivery counts as having units even with none selected. With no units, Train shows
        /// when nobody can be healed and Heal shows when someone can, so only one of them is
        /// visible.
        /// </summary>
        void UpdateContent(bool hasMilitary, bool hasMiners) {
            bool hasUnits = hasMilitary || hasMiners || _marchModel.MarchSetupType == MarchSetupType.Delivery;
            var hasUnitsInHospital = Systems.Get<UnitsSystem>().GetAvailableToHospitalizeUnits() > 0;
            SetActive(NoUnitsText, !hasUnits);
            SetActive(MilitaryHeader, hasMilitary);
            SetActive(MinerHeader, hasMiners);
            SetActive(ActionTrain, !hasUnits && !hasUnitsInHospital);
            SetActive(ActionHeal, !hasUnits && hasUnitsInHospital);

            NoUnitsText.As<LabelWidget>().SetText(GetNoUnitsTextStr(hasUnitsInHospital));

            // Queue and deploy are enabled only if either group has owned units.
            ActionQueueMax.Parameters.Enabled = hasMilitary || hasMiners;
            ActionQueueMax.As<DefaultButtonWidget>().Interactable = ActionQueueMax.Parameters.Enabled;
            ActionDeploy.Parameters.Enabled = hasMilitary || hasMiners;
            ActionDeploy.As<DefaultButtonWidget>().Interactable = ActionDeploy.Parameters.Enabled;
            // This replaces the deploy `Interactable` just set with a check that depends only on
            // the travel time.
            UpdateDeployButtonInteractable();

            // Each shortcut is interactable only if a matching constructed building exists; -1
            // means none was found.
            if (!hasUnits) {
                ActionTrain.As<DefaultButtonWidget>().Interactable = GetAnyConstructedTrainingBuildingSlotWodId() != -1;
                ActionHeal.As<DefaultButtonWidget>().Interactable = GetAnyConstructedHospitalBuildingSlotWodId() != -1;
            }
        }

        /// <summary>
        /// With hospitalized units, the heal text is formatted here with their count as a quantity
        /// string.
        /// </summary>
        string GetNoUnitsTextStr(bool hasUnitsInHospital) {
            if (!hasUnitsInHospital) {
                // The key is returned as it is; the label's SetText localizes it.
                return _noUnitsTrainText.Key;
            }

            var localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            return _noUnitsHealText.Text(localizationSystem, DoubleExtensions.ToQuantityString(Systems.Get<UnitsSystem>().GetAvailableToHospitalizeUnits()));
        }

        /// <summary>
        /// Picks the world map object to watch and asks the server about it;
        /// `OnServerWorldMapObjectQueryEvent` then marks the march aggressive if that object is
        /// under attack.
        /// </summary>
        void CheckTarget() {
            _targetWorldMapObjectId = 0;

            March currentMarch = _marchSystem.GetMarch(_marchModel.TargetMarchId);

            // A home nest convoy watches the model's own target.
            if (_marchModel.MarchType == MarchType.ConvoyHomeNest) {
                _targetWorldMapObjectId = _marchModel.Target.Id;
            }

            // Rally reinforcement watches the object that the joined march is aimed at.
            if (_marchModel.MarchType == MarchType.RallyReinforce && currentMarch != null) {
                _targetWorldMapObjectId = currentMarch.TargetWorldMapObjectId;
            }

            if (_targetWorldMapObjectId != 0) {
                WorldMapObjectQueryEvent worldMapObjectQueryEvent = new WorldMapObjectQueryEvent();
                worldMapObjectQueryEvent = worldMapObjectQueryEvent.Set(new List<long>() { _targetWorldMapObjectId });
                EventsManager.SendEvent(worldMapObjectQueryEvent);
            }

            // A periodic travel time refresh starts only when the target march is moving and has
            // timing data.
            if (currentMarch != null && currentMarch.MovementData != null && currentMarch.DurationData != null) {
                _updateHandler = this.CreateUpdateHandler(UpdateTravelTime, UPDATE_FREQUENCY);
                _updateHandler.StartUpdate();
            }
        }

        /// <summary>
        /// Delivery types always give Delivery. Otherwise the result is Military unless the march
        /// type is NestMining, or the target is the player's own NestMining march with no
        /// interceptions. For example, own NestMining target with one interception: Military; with
        /// none: Mining.
        /// </summary>
        MarchSetupType GetMarchSetupType() {
            if (_marchSystem.IsDelivery(_marchModel.MarchType)) {
                return MarchSetupType.Delivery;
            }

            March targetMarch = _marchSystem.GetMarch(_marchModel.TargetMarchId);
            bool isOwnMiningMarch = targetMarch != null && _marchSystem.IsOwnMarch(targetMarch) && targetMarch.MarchData.Type == MarchType.NestMining;
            bool isIntercepted = targetMarch != null && _marchSystem.CountMarchInterceptions(targetMarch) > 0;
            // `Model.MarchSetupModel` is the same object as `_marchModel`, which is assigned just
            // before this method is called.
            bool isMilitary = Model.MarchSetupModel.MarchType != MarchType.NestMining && (!isOwnMiningMarch || isIntercepted);

            return isMilitary ? MarchSetupType.Military : MarchSetupType.Mining;
        }

        /// <summary>
        /// Starts from the base march capacity and takes the minimum with each limit that applies.
        /// For example, base 1000, rally limit 800, base defense with max 500 and 350 occupied:
        /// 150.
        /// </summary>
        long GetMarchCapacity() {
            var marchHelper = _marchSystem.MarchHelper;
            long currentMarchCapacity = marchHelper.GetMarchCapacity();
            bool isRally = _marchSystem.IsRally(_marchModel.MarchType);
            if (isRally) {
                currentMarchCapacity = Math.Min(currentMarchCapacity, marchHelper.GetOffensiveRallyCapacity());
            }

            March currentTarget = _marchSystem.GetMarch(_marchModel.TargetMarchId);
            bool isBaseDefense = _marchSystem.IsBaseDefense(_marchModel.MarchType);
            // The base defense and allied march limits exclude each other; a missing tracked
            // capacity adds no limit.
            if (isBaseDefense) {
                BaseDefenseCapacity capacity = Systems.Get<TrackerSystem>().Get<BaseDefenseCapacity>(_marchModel.TargetWorldMapObjectId);
                if (capacity != null) {
                    currentMarchCapacity = Math.Min(currentMarchCapacity, capacity.MaxCapacity - capacity.OccupiedCapacity);
                }

            } else if (currentTarget != null && _marchSystem.MarchHelper.IsMarchAllied(currentTarget)) {
                // Free space in an allied march: for example, capacity 600 holding 450 units
                // leaves 150.
                long allowedSpaceInFriendlyMarch = _marchSystem.MarchHelper.GetMarchCapacity(currentTarget) - _marchSystem.MarchHelper.GetMarchUnitCount(currentTarget);
                currentMarchCapacity = Math.Min(currentMarchCapacity, allowedSpaceInFriendlyMarch);
            }

            return currentMarchCapacity;
        }

        /// <summary>
        /// Returns the slot id of the first non-empty training building that has finished its first
        /// construction, in dictionary enumeration order, or -1 if there is none.
        /// </summary>
        int GetAnyConstructedTrainingBuildingSlotWodId() {
            foreach (var building in _buildingSystem.BuildingsSlots.Values) {
                if (!building.IsEmpty && _buildingSystem.IsUnitTrainingBuilding(building.BuildingId) && !_buildingSystem.IsBuildingUnderFirstConstruction(building.SlotId)) {
                    return building.SlotId;
                }
            }

            return -1;
        }

        /// <summary>
        /// Same search as the training lookup, but for hospital buildings; -1 means none.
        /// </summary>
        int GetAnyConstructedHospitalBuildingSlotWodId() {
            foreach (var building in _buildingSystem.BuildingsSlots.Values) {
                if (!building.IsEmpty && _buildingSystem.IsUnitHospitalBuilding(building.BuildingId) && !_buildingSystem.IsBuildingUnderFirstConstruction(building.SlotId)) {
                    return building.SlotId;
                }
            }

            return -1;
        }

        SlotContent GetHeaderSlotContent() {
            switch (_marchModel.MarchSetupType) {
                case MarchSetupType.Mining:
                    return MiningHeader;
                case MarchSetupType.Delivery:
                    return DeliveryHeader;
                default:
                    return Header;
            }
        }

        /// <summary>
        /// `unitCount` may be negative when a quantity event passes a decrease, so the group count
        /// can go down.
        /// </summary>
        void AddUnitCount(UnitWod unitWod, long unitCount) {
            if (unitWod.TargetClassWodId == _unitMinerClass.Id) {
                _minerCount += unitCount;
            } else {
                _militaryCount += unitCount;
            }
        }

        /// <summary>
        /// Sums owned counts of every sorted unit type for each group; totals are reset first, so
        /// repeated calls do not add up.
        /// </summary>
        void UpdateUnitTotal() {
            _minerTotal = _militaryTotal = 0;
            for (int i = 0; i < _unitWods.Count; ++i) {
                UnitWod unitWod = _unitWods[i];
                long ownedCount = _unitsSystem.GetOwnedCount(unitWod.Id);
                if (unitWod.TargetClassWodId == _unitMinerClass.Id) {
                    _minerTotal += ownedCount;
                } else {
                    _militaryTotal += ownedCount;
                }
            }
        }

        /// <summary>
        /// Writes the current selected counts into both headers and redraws them.
        /// </summary>
        void UpdateUnitCount() {
            MinerHeader.Parameters.Texts[UNITS_INDEX].LocalizedText = MinerHeader.Parameters.Texts[UNITS_INDEX].LocId.Text(_minerCount);
            MinerHeader.As<MarchHeaderEntry>().UpdateData(MinerHeader.Parameters);

            MilitaryHeader.Parameters.Texts[UNITS_INDEX].LocalizedText = MilitaryHeader.Parameters.Texts[UNITS_INDEX].LocId.Text(_militaryCount);
            MilitaryHeader.As<MarchHeaderEntry>().UpdateData(MilitaryHeader.Parameters);
        }

        void OnServerBaseDefenseCapacityUpdateEvent(ServerBaseDefenseCapacityUpdateEvent eventData) {
            for (int i = 0; i < eventData.BaseDefenseCapacities.Count; ++i) {
                // Capacity is recalculated only for updates that concern this target.
                // UnitSlotsLeft is the new capacity minus the units selected, the miner and military counts.
                if (eventData.BaseDefenseCapacities[i].Id == _marchModel.TargetWorldMapObjectId) {
                    _marchModel.MarchCapacity = GetMarchCapacity();
                    _marchModel.UnitSlotsLeft = _marchModel.MarchCapacity - (_minerCount + _militaryCount);
                    // The capacity is recalculated at most once per event, even if several entries
                    // match.
                    EventsManager.SendEvent(new MarchSetupUpdatedEvent().Set(_marchModel));
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the ordering, the owned totals, both unit lists and the shortcut list, and
        /// pushes each list to its widget; the selected counts and the capacity are left as they
        /// are.
        /// </summary>
        void OnUnitsUpdatedEvent(UnitsUpdatedEvent serverUnitsUpdated) {
            _unitWods = GetSortedUnits(_military);
            UpdateUnitTotal();

            bool hasMilitary;
            bool hasMiners;

            UpdateEntryListParameters(ref MilitaryList, unitWod => unitWod.TargetClassWodId != _unitMinerClass.Id, out hasMilitary);
            UpdateEntryListParameters(ref MinerList, unitWod => unitWod.TargetClassWodId == _unitMinerClass.Id, out hasMiners);
            UpdateButtonListParameters(hasMilitary || hasMiners);

            MilitaryList.As<EntryList>().UpdateData(MilitaryList.Parameters);
            MinerList.As<EntryList>().UpdateData(MinerList.Parameters);
            ButtonList.As<EntryList>().UpdateData(ButtonList.Parameters);

            UpdateContent(hasMilitary, hasMiners);
        }

        /// <summary>
        /// A different hero can change the travel time, so it is recomputed before the model is
        /// broadcast.
        /// </summary>
        void OnMarchHeroChangedEvent(MarchHeroChangedEvent eventData) {
            UpdateTravelTime();
            EventsManager.SendEvent(new MarchSetupUpdatedEvent().Set(_marchModel));
        }

        /// <summary>
        /// Finds the scroll view through the miner list's slot transform; if either lookup fails,
        /// nothing scrolls.
        /// </summary>
        void OnScrollMarchSetupScreenToRelativePositionEvent(ScrollMarchSetupScreenToRelativePositionEvent eventData) {
            var minerEntrySlotId = MinerList.SlotId;
            var minerEntryRt = GetComponentInLayoutSlot<RectTransform>(minerEntrySlotId);
            if (minerEntryRt) {
                var scrollRect = minerEntryRt.GetComponentInParent<ScrollRectMoonshots>();
                if (scrollRect) {
                    var position = eventData.NormalizedVerticalScrolledPosition;
                    scrollRect.ForceScrollPosition(position);
                }
            }
        }

        /// <summary>
        /// Order: miners go last in a military setup and first otherwise, then tier high to low,
        /// then class priority high to low, then class id low to high. For example, in a military
        /// setup a tier 1 miner sorts after a tier 3 infantry unit. The list returned by
        /// `GetRawUnitList` is sorted in place.
        /// </summary>
        List<UnitWod> GetSortedUnits(bool military) {
            List<UnitWod> units = _unitsSystem.GetRawUnitList();
            units.Sort((unitWod1, unitWod2) => {
                // The miner rule applies only between different classes; equal classes fall
                // through to the tier comparison.
                if (unitWod1.TargetClassWodId != unitWod2.TargetClassWodId) {
                    if (unitWod1.TargetClassWodId == _unitMinerClass.Id) {
                        return military ? 1 : -1;
                    }

                    if (unitWod2.TargetClassWodId == _unitMinerClass.Id) {
                        return military ? -1 : 1;
                    }
                }

                return unitWod1.Tier > unitWod2.Tier
                    ? -1
                    : unitWod1.Tier < unitWod2.Tier
                        ? 1
                        : _unitClassPriority[unitWod1.TargetClassWodId] > _unitClassPriority[unitWod2.TargetClassWodId]
                            ? -1
                            : _unitClassPriority[unitWod1.TargetClassWodId] < _unitClassPriority[unitWod2.TargetClassWodId]
                                ? 1
                                : unitWod1.TargetClassWodId > unitWod2.TargetClassWodId
                                    ? 1
                                    : unitWod1.TargetClassWodId < unitWod2.TargetClassWodId
                                        ? -1
                                        : 0;
            });
            return units;
        }

        /// <summary>
        /// Both parameter lists are replaced each call, so earlier entries never stay behind;
        /// `EntryPrefabs` is left empty.
        /// </summary>
        void UpdateEntryListParameters(ref EntryListSlotContent entryList, Func<UnitWod, bool> shouldUnitTypeCount, out bool hasUnits) {
            hasUnits = false;

            entryList.Parameters.EntriesParameters = new List<object>();
            entryList.Parameters.EntryPrefabs = new List<Widget>();

            for (int i = 0; i < _unitWods.Count; i++) {
                UnitWod unitWod = _unitWods[i];
                long ownedCount = _unitsSystem.GetOwnedCount(unitWod.Id);
                // Unit types the player owns none of are left out of the list.
                if (shouldUnitTypeCount(unitWod) && ownedCount > 0) {
                    entryList.Parameters.EntriesParameters.Add(CreateUnitParams(unitWod));
                    hasUnits = true;
                }
            }
        }

        /// <summary>
        /// When units exist or the setup is a delivery, the heal shortcut has priority while anyone
        /// can be healed; otherwise the train shortcut is offered. Each needs a constructed
        /// building, and with neither the list stays empty.
        /// </summary>
        void UpdateButtonListParameters(bool hasUnits) {
            ButtonList.Parameters.EntriesParameters = new List<object>();
            if (hasUnits || _marchModel.MarchSetupType == MarchSetupType.Delivery) {
                if (Systems.Get<UnitsSystem>().GetAvailableToHospitalizeUnits() > 0) {
                    if (GetAnyConstructedHospitalBuildingSlotWodId() != -1) {
                        ButtonList.Parameters.EntriesParameters.Add(new MarchButtonEntryParameters {
                            Action = OnHealButtonPressed,
                            IsHealing = true
                        });
                    }
                } else {
                    if (GetAnyConstructedTrainingBuildingSlotWodId() != -1) {
                        ButtonList.Parameters.EntriesParameters.Add(new MarchButtonEntryParameters {
                            Action = OnTrainButtonPressed,
                            IsHealing = false
                        });
                    }
                }
            }
        }

        void UpdateBoostListParameters() {
            BoostList.Parameters.EntriesParameters = new List<object>();
            var buffsSystem = Systems.Get<MillenniumBuffsSystem>();
            if (buffsSystem.HasBeginnersBoost()) {
                BoostList.Parameters.EntriesParameters.Add(new MarchBoostEntryParameters {
                    MarchSetupModel = _marchModel
                });
            }
        }

        /// <summary>
        /// A unit missing from the model gets 0 from `TryGetValue`. The max is the smaller of
        /// capacity and owned count: capacity 500 and 1200 owned give 500.
        /// </summary>
        MarchUnitEntryParameters CreateUnitParams(CombatAssetWod wod) {
            long unitCount;
            _marchModel.Units.TryGetValue(wod.Id, out unitCount);

            return new MarchUnitEntryParameters() {
                WodId = wod.Id,
                OwnedUnitCount = _unitsSystem.GetOwnedCount(wod.Id),
                MaxUnitCount = Math.Min(_marchModel.MarchCapacity, _unitsSystem.GetOwnedCount(wod.Id)),
                CurrentUnitCount = unitCount,
                UnitIconSpriteId = _unitsSystem.GetIcon(wod.Id),
                UnitName = wod.Name,
                UnitTier = wod.Tier,
                UnitClass = _unitsSystem.GetClassNameById(wod.TargetClassWodId),
                MarchSetupModel = _marchModel
            };
        }

        /// <summary>
        /// Rebuilds both group counts from the model, skipping zero entries, then refreshes the
        /// header counts, the travel time and the synergy.
        /// </summary>
        void OnMarchUpdate() {
            _minerCount = _militaryCount = 0;
            foreach (var kvp in _marchModel.Units) {
                if (kvp.Value > 0) {
                    UnitWod wod = _unitsSystem.GetUnitWod(kvp.Key);
                    AddUnitCount(wod, kvp.Value);
                }
            }

            UpdateUnitCount();
            UpdateTravelTime();
            UpdateSynergy();
        }

        void UpdateTravelTime() {
            // These truthiness checks let the periodic handler run harmlessly when the deploy
            // widget is hidden or gone.
            if (ActionDeploy.As<Widget>() && ActionDeploy.As<Widget>().Visible && _marchSystem && _marchSystem.MarchMovementHelper) {
                var travelTime = _marchSystem.MarchMovementHelper.GetTravelTime(_marchModel);
                ActionDeploy.Parameters.OptionalInlineText = travelTime.ToTimeString();
                var widget = ActionDeploy.As<DefaultButtonWidget>();
                if (widget) {
                    widget.UpdateData(ActionDeploy.Parameters);
                    UpdateDeployButtonInteractable(travelTime);
                }
            }
        }

        void UpdateDeployButtonInteractable() {
            UpdateDeployButtonInteractable(_marchSystem.MarchMovementHelper.GetTravelTime(_marchModel));
        }

        /// <summary>
        /// Deploy is usable only when the travel time is positive; a travel time of 0 disables it.
        /// </summary>
        void UpdateDeployButtonInteractable(double travelTime) {
            var widget = ActionDeploy.As<DefaultButtonWidget>();
            if (widget) {
                widget.Interactable = travelTime > 0;
            }
        }

        /// <summary>
        /// Only mining and delivery compute a synergy from the miner count; a military setup writes
        /// empty text and keeps the previous `_synergy`. A synergy of 1.15 is shown as 0.15,
        /// formatted with `_synergyFormatKey`.
        /// </summary>
        void UpdateSynergy() {
            string text = string.Empty;
            if (_marchModel.MarchSetupType == MarchSetupType.Mining) {
                _synergy = _marchSystem.MarchHelper.GetSynergyGathering(_unitMinerClass.Id, _minerCount);
                text = _synergyGatheringKey.Text(_localizationSystem.FormattedNumber(_synergy - 1d, _synergyFormatKey.Key));
            } else if (_marchModel.MarchSetupType == MarchSetupType.Delivery) {
                _synergy = _marchSystem.MarchHelper.GetSynergyDelivering(_unitMinerClass.Id, _minerCount);
                text = _synergyDeliveryKey.Text(_localizationSystem.FormattedNumber(_synergy - 1d, _synergyFormatKey.Key));
            }

            MinerHeader.Parameters.Texts[SYNERGY_INDEX].LocalizedText = text;
            MinerHeader.As<MarchHeaderEntry>().UpdateData(MinerHeader.Parameters);
        }

        void OnMarchUnitQuantityChangedEvent(MarchUnitQuantityChangedEvent eventData) {
            if (!_updating) {
                Quantity quantity = eventData.UnitQuantity;
                // A unit type not yet in the model counts as previously 0.
                long previousQuantity = _marchModel.Units.ContainsKey(quantity.WodId) ? _marchModel.Units[quantity.WodId] : 0;

                // Slots left change by the opposite of the change in quantity. For example, slots
                // 400, quantity 100 to 150: slots 350.
                _marchModel.UnitSlotsLeft += previousQuantity - quantity.Amount;
                _marchModel.Units[quantity.WodId] = quantity.Amount;

                // Going to or from zero runs a full recount; any other change only adds the
                // difference to the unit's group.
                bool updateAll = quantity.Amount == 0 || previousQuantity == 0;

                if (updateAll) {
                    OnMarchUpdate();
                } else {
                    UnitWod wod = _unitsSystem.GetUnitWod(quantity.WodId);
                    AddUnitCount(wod, quantity.Amount - previousQuantity);
                }

                EventsManager.SendEvent(new MarchSetupUpdatedEvent().Set(_marchModel));

                UpdateSynergy();
                UpdateUnitCount();
                UpdateQueueMaxButton();
            }
        }

        /// <summary>
        /// Resource amounts are stored as given; the value is not checked here.
        /// </summary>
        void OnMarchResourceQuantityChangedEvent(MarchResourceQuantityChangedEvent eventData) {
            Quantity quantity = eventData.Quantity;
            _marchModel.Resources[quantity.WodId] = quantity.Amount;
        }

        /// <summary>
        /// Only a watched target listed as under attack makes the march aggressive, and only convoy
        /// and rally reinforce types switch to their aggressive variants.
        /// </summary>
        void OnServerWorldMapObjectQueryEvent(ServerWorldMapObjectQueryEvent eventData) {
            if (_targetWorldMapObjectId != 0 && eventData.WorldMapObjectsUnderAttackIds != null && eventData.WorldMapObjectsUnderAttackIds.FindIndex(id => id == _targetWorldMapObjectId) != -1) {
                _marchModel.Aggressive = true;
                if (_marchModel.MarchType == MarchType.ConvoyHomeNest) {
                    _marchModel.MarchType = _marchModel.MarchType = MarchType.ConvoyHomeNestAggressive;
                } else if (_marchModel.MarchType == MarchType.RallyReinforce) {
                    _marchModel.MarchType = _marchModel.MarchType = MarchType.RallyReinforceAggressive;
                }
            }
        }

        void OnDeploymentInfoUpdatedEvent(DeploymentInfoUpdatedEvent eventData) {
            OnMarchUpdate();
            EventsManager.SendEvent(new MarchSetupUpdatedEvent().Set(_marchModel));
        }

        /// <summary>
        /// The commander entry is redrawn, and deployment info is requested again; the answer
        /// triggers a recount.
        /// </summary>
        void OnHeroStatusUpdatedEvent(HeroStatusUpdatedEvent eventData) {
            CommanderEntry.As<MarchCommanderEntry>().UpdateData(new MarchCommanderEntryParameters {
                MarchSetupModel = _marchModel
            });

            EventsManager.SendEvent(new DeploymentInfoQueryEvent().Set(Systems.Get<AccountSystem>().BaseId));
        }

        void OnTrainButtonPressed() {
            EventsManager.SendEvent(new OpenBuildingScreenEvent().Set(GetAnyConstructedTrainingBuildingSlotWodId()));
        }

        /// <summary>
        /// Fills or resets, as the current state says, then `UpdateQueueMaxButton` decides the next
        /// state and label.
        /// </summary>
        void OnQueueMaxButtonPressed() {
            if (_queueMax) {
                QueueMax();
            } else {
                QueueZero();
            }

            UpdateQueueMaxButton();
        }

        /// <summary>
        /// The fill state is chosen when nothing is selected or the setup's own group has none
        /// selected; reset is chosen when slots are used up or everything owned is selected;
        /// otherwise the state stays. Example: capacity 500, military setup, all 300 owned military
        /// selected: slots 200, so reset.
        /// </summary>
        void UpdateQueueMaxButton() {
            if ((_marchModel.UnitSlotsLeft >= _marchModel.MarchCapacity) || (_marchModel.MarchSetupType == MarchSetupType.Mining && _minerCount <= 0) || (_military && _militaryCount <= 0)) {
                _queueMax = true;
                // Label by setup type: miners for Mining, troops for Military, and the general
                // queue label for Delivery.
                ActionQueueMax.Parameters.LocId = _marchModel.MarchSetupType == MarchSetupType.Mining ? _btnQueueMiners : _marchModel.MarchSetupType == MarchSetupType.Military ? _btnQueueTroops : _btnQueueMax;
            } else if ((_marchModel.UnitSlotsLeft <= 0) || (_minerCount + _militaryCount >= (_minerTotal + _militaryTotal)) || (_military && _militaryCount >= _militaryTotal || _marchModel.MarchSetupType == MarchSetupType.Mining && _minerCount >= _minerTotal)) {
                _queueMax = false;
                ActionQueueMax.Parameters.LocId = _btnReset;
            }

            ActionQueueMax.As<DefaultButtonWidget>().UpdateData(ActionQueueMax.Parameters);
        }

        /// <summary>
        /// Clears every sorted unit to 0 and puts capacity and slots back to full, then rebuilds
        /// the lists and recounts, which leaves both counts at zero.
        /// </summary>
        void QueueZero() {
            _updating = true;

            _marchModel.UnitSlotsLeft = _marchModel.MarchCapacity = GetMarchCapacity();
            for (int i = 0; i < _unitWods.Count; i++) {
                _marchModel.Units[_unitWods[i].Id] = 0;
            }

            bool hasMilitary;
            bool hasMiners;

            UpdateEntryListParameters(ref MilitaryList, unitWod => unitWod.TargetClassWodId != _unitMinerClass.Id, out hasMilitary);
            UpdateEntryListParameters(ref MinerList, unitWod => unitWod.TargetClassWodId == _unitMinerClass.Id, out hasMiners);
            UpdateButtonListParameters(hasMilitary || hasMiners);

            MilitaryList.As<EntryList>().UpdateData(MilitaryList.Parameters);
            MinerList.As<EntryList>().UpdateData(MinerList.Parameters);
            ButtonList.As<EntryList>().UpdateData(ButtonList.Parameters);

            OnMarchUpdate();

            EventsManager.SendEvent(new MarchSetupUpdatedEvent().Set(_marchModel));

            _updating = false;
        }

        /// <summary>
        /// Greedy fill in sorted order: each unit type takes the smaller of slots left and owned
        /// count. For example, capacity 500 with 200 of tier 3 and 400 of tier 2 gives 200 and 300,
        /// leaving 0 slots.
        /// </summary>
        void QueueMax() {
            _updating = true;
            // Counts start from zero so that `AddUnitCount` in the loop builds them fresh.
            _minerCount = _militaryCount = 0;

            _marchModel.UnitSlotsLeft = _marchModel.MarchCapacity = GetMarchCapacity();

            double ubCarryCapacityBase = _statsSystem.GetStatById(_convoyLoadCapacity.Id).Value;
            double ubCarryCapacityModifier = 0;

            MilitaryList.Parameters.EntriesParameters = new List<object>();
            MinerList.Parameters.EntriesParameters = new List<object>();

            for (int i = 0; i < _unitWods.Count; i++) {
                UnitWod wod = _unitWods[i];

                long ownedCount = _unitsSystem.GetOwnedCount(wod.Id);

                bool isSetupUnit = _military ? wod.TargetClassWodId != _unitMinerClass.Id : wod.TargetClassWodId == _unitMinerClass.Id;
                // A delivery queues every unit type; other setups queue only their own group.
                bool shouldQueue = _marchModel.MarchSetupType == MarchSetupType.Delivery || isSetupUnit;

                if (ownedCount > 0) {
                    MarchUnitEntryParameters param = CreateUnitParams(wod);

                    if (shouldQueue) {
                        long selectedAmount = Math.Min(_marchModel.UnitSlotsLeft, ownedCount);

                        param.CurrentUnitCount = selectedAmount;

                        _marchModel.UnitSlotsLeft -= selectedAmount;
                        _marchModel.Units[wod.Id] = selectedAmount;

                        DeploymentStatData deploymentStatData = _marchSystem.MarchSetupHelper.GetDeploymentStatData(wod.UbLoadCapacityWodId);
                        // The load modifier comes from the with-hero value when a hero is
                        // assigned, and from the without-hero value otherwise.
                        double ubModifier = _marchModel.HeroId != 0 ? deploymentStatData.ValueWithHero : deploymentStatData.ValueWithoutHero;
                        ubCarryCapacityModifier += ubModifier * selectedAmount;

                        AddUnitCount(wod, selectedAmount);

                    } else {
                        // Unqueued units that are owned are written as 0, so any earlier selection
                        // of theirs is cleared. Their entry is still listed, with CurrentUnitCount
                        // set to 0 to match the model.
                        param.CurrentUnitCount = 0;
                        _marchModel.Units[wod.Id] = 0;
                    }

                    // Every owned unit type gets an entry in its group's list, queued or not.
                    EntryListSlotContent content = wod.TargetClassWodId != _unitMinerClass.Id ? MilitaryList : MinerList;
                    content.Parameters.EntriesParameters.Add(param);
                }
            }

            // Delivery load is the base stat plus the summed unit modifiers times synergy, capped
            // by the floored current value. Example: base 1000, modifiers 500, synergy 1.2 give
            // 1600; a current value of 1234.7 caps it at 1234.
            if (_marchModel.MarchSetupType == MarchSetupType.Delivery) {
                _synergy = _marchSystem.MarchHelper.GetSynergyDelivering(_unitMinerClass.Id, _minerCount);
                double finalModifier = ubCarryCapacityBase + ubCarryCapacityModifier * _synergy;
                double maxUb = Math.Min(finalModifier, Math.Floor(_ubModel.CurrentValue));

                _marchModel.Resources[_ubModel.PossessedStat.Id] = (long)Math.Floor(maxUb);
            }

            UpdateButtonListParameters(MilitaryList.Parameters.EntriesParameters.Count > 0 || MinerList.Parameters.EntriesParameters.Count > 0);

            MilitaryList.As<EntryList>().UpdateData(MilitaryList.Parameters);
            MinerList.As<EntryList>().UpdateData(MinerList.Parameters);
            ButtonList.As<EntryList>().UpdateData(ButtonList.Parameters);

            // Each group's header shows only if its rebuilt list has entries.
            SetActive(MilitaryHeader, MilitaryList.Parameters.EntriesParameters.Count > 0);
            SetActive(MinerHeader, MinerList.Parameters.EntriesParameters.Count > 0);

            // Recounts from the model, so the displayed counts match exactly what was written
            // above.
            OnMarchUpdate();

            EventsManager.SendEvent(new MarchSetupUpdatedEvent().Set(_marchModel));

            _updating = false;
        }

        /// <summary>
        /// The state is set to Deploy before validation; `SendMarch` gets the result through a
        /// callback.
        /// </summary>
        void OnDeployButtonPressed() {
            _marchModel.State = MarchSetupState.Deploy;
            _marchSystem.MarchSetupHelper.ValidateMarch(_marchModel, SendMarch);
        }

        /// <summary>
        /// Success sends the march and closes the screen, and Fail only closes it; any other result
        /// leaves the screen open.
        /// </summary>
        void SendMarch(ValidateResult result) {
            switch (result) {
                case ValidateResult.Success:
                    _marchSystem.MarchSetupHelper.SendMarch(_marchModel);
                    EventsManager.SendEvent(new CloseScreen().Set(Id));
                    break;
                case ValidateResult.Fail:
                    EventsManager.SendEvent(new CloseScreen().Set(Id));
                    break;
            }
        }
    }
}
