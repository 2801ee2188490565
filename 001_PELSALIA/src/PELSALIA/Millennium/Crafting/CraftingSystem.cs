/*
 * Keeps the client-side copy of the player's crafting state and answers every crafting question
 * the UI asks. Server events arrive through the listeners registered in AwakeSystem and rewrite
 * four pieces of shared state: owned materials, owned equipment, equipped ids and the running
 * task. The handlers then raise client events or open dialogs. The lookup maps are built from
 * CraftingMetadata through setup callbacks. The public API reads those maps together with live
 * stat values to work out stats, costs, times, blueprint lists and fusion numbers. Debug console
 * commands send inventory cheat events and do not edit local state directly.
 */
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Equipment;
using PELSALIA.Millennium.Crafting.Data;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;

using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Balancing.Metadata;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using System;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting
{
    /// <summary>
    /// Registered as a system and fetched through Systems.Get, including by its own static helpers.
    /// It must therefore be reachable that way before the quality sort or the debug commands run.
    /// </summary>
    public sealed class CraftingSystem : MonoBehaviour, ISystem
    {
        /// <summary>
        /// The same list dialog is used for disassembly rewards and for crate openings. Disassembly
        /// gives it a loc key as the title, while crates give it text that is already localized.
        /// </summary>
        [SerializeField]
        private AssetReference _craftingItemListDialog;

        [SerializeField]
        private AssetReference _craftingMaterialsFusionResultDialog;

        [SerializeField]
        private AssetReference _craftingEquipmentListScreen;

        /// <summary>
        /// This stat id and the ones that follow are read through StatsSystem on every access.
        /// Changes to those stats therefore show up at once, with no refresh step.
        /// </summary>
        [SerializeField, NotNull]
        private WodIdAsset _equipmentCraftingLevel;

        [SerializeField, NotNull]
        private WodIdAsset _equipmentInventorySizeStat;

        /// <summary>
        /// Divisor in GetManufacturingTimeSeconds. A value of 2 halves the crafting time.
        /// </summary>
        [SerializeField, NotNull]
        private WodIdAsset _craftingEquipmentSpeedCoefStat;

        /// <summary>
        /// Multiplier applied to every cost quantity in GetCostsRequirements.
        /// </summary>
        [SerializeField, NotNull]
        private WodIdAsset _craftingEquipmentCostCoefStat;

        /// <summary>
        /// The global multiplier applied to each material's own FusionValue.
        /// </summary>
        [SerializeField, NotNull]
        private WodIdAsset _craftingMaterialFusionValueCoef;

        /// <summary>
        /// Extra multiplier, applied only when the fused material has a different characteristic
        /// but belongs to the same family as the target.
        /// </summary>
        [SerializeField, NotNull]
        private WodIdAsset _craftingMaterialDifferentTypeSameFamilyFusionValueCoef;

        /// <summary>
        /// Takes two arguments, quality name first and equipment name second. See
        /// GetEquipmentNameByLevelAndQuality.
        /// </summary>
        [SerializeField, NotNull]
        private LocalizationKey _equipmentLevelNameFormat;

        [SerializeField, NotNull]
        private LocalizationKey _materialNameFormat;

        [SerializeField, NotNull]
        private LocalizationKey _craftingDisassembleDialogTitleLocKey;

        [SerializeField, NotNull]
        private LocalizationKey _craftingOpenCratesTitleLocKey;

        [SerializeField, NotNull]
        private LocalizationKey _craftingEquipmentNameWithLevelLocKey;

        /// <summary>
        /// The completed id serves both as the local push schedule id and as the in-game
        /// notification id. The cancelled id is only sent as an in-game notification.
        /// </summary>
        [Header("Notifications")]
        [SerializeField]
        [NotNull]
        private WodIdAsset _notificationCraftingCompleted;

        [SerializeField]
        [NotNull]
        private WodIdAsset _notificationCraftingCancelled;

        /// <summary>
        /// Indexed directly by quality number in GetQualityColorConfig.
        /// </summary>
        [SerializeField]
        [NotNull]
        private ConsumableTierColors _qualityColorsConfig;

        /// <summary>
        /// Screens opened from the category menu built by OpenMainEquipmentScreen and its
        /// callbacks.
        /// </summary>
        [Header("UI")]
        [SerializeField]
        [NotNull]
        private AssetReference _categoryListScreen;

        [SerializeField]
        [NotNull]
        private AssetReference _equipmentInventoryListScreen;

        [SerializeField]
        [NotNull]
        private AssetReference _equipmentInventoryScreen;

        [SerializeField]
        [NotNull]
        private AssetReference _equipmentCratesScreen;

        [SerializeField]
        [NotNull]
        private LocalizationKey _inventoryLocKey;

        [SerializeField]
        [NotNull]
        private LocalizationKey _inventoryCratesLocKey;

        /// <summary>
        /// The single source for every lookup map and for the slot, family, blueprint and stat
        /// arrays. The setup callbacks read it directly, not through their dictionary argument.
        /// </summary>
        [SerializeField]
        [NotNull]
        private CraftingMetadata _craftingMetadata;

        /// <summary>
        /// Inclusive quality range. GetEquipmentBlueprintCapabilties returns one slot per quality,
        /// so index 0 means quality 1 and index 5 means quality 6.
        /// </summary>
        public const int CRAFTING_MIN_QUALITY = 1;
        public const int CRAFTING_MAX_QUALITY = 6;

        /// <summary>
        /// Distinct equipment level numbers in metadata order. It is filled as a side effect of
        /// SetupEquipmentLevelsByCharacteristicId, not by SetupEquipmentLevels.
        /// </summary>
        private List<int> _equipmentLevelType = new List<int>(0);

        /// <summary>
        /// Maps material quality id to amount owned. A full inventory update replaces it, and
        /// disassembly or crate events add deltas to it. A key can exist with amount 0.
        /// </summary>
        private Dictionary<int, long> _playerOwnedMaterials = new Dictionary<int, long>(0);
        /// <summary>
        /// Maps equipment instance id to its server object. A full update rebuilds it, crate and
        /// instant events add to it, and disassembly removes from it.
        /// </summary>
        private Dictionary<long, Equipment> _playerOwnedEquipment = new Dictionary<long, Equipment>(0);
        /// <summary>
        /// Ids of the equipped pieces, in server order. ServerHeroEquipmentUpdatedEvent replaces
        /// the list as a whole. The ids are expected to also be keys of _playerOwnedEquipment.
        /// </summary>
        private List<long> _heroEquipment = new List<long>(0);

        /// <summary>
        /// Null when no task is running. It is set only by StartCraftingTask and cleared by
        /// CompleteCraftingTask or CancelCraftingTask.
        /// </summary>
        public CraftingTask CurrentTask
        {
            get;
            private set;
        }

        /// <summary>
        /// Each map is given a setup callback and a capacity in AwakeSystem. Every callback fills
        /// the dictionary it is handed from _craftingMetadata.
        /// </summary>
        private DeferredDictionary<int, CraftingMaterialCharacteristicWod> _materialsCharacteristics;
        private DeferredDictionary<int, CraftingMaterialQualityWod> _materialQualities;
        private DeferredDictionary<int, List<int>> _materialsByCharacteristicId;
        private DeferredDictionary<int, List<int>> _materialsCharacteristicByFamilyId;
        private DeferredDictionary<int, ItemWod> _materialFamilies;
        private DeferredDictionary<int, ItemWod> _equipmentSlots;
        private DeferredDictionary<int, CraftingEquipmentSetWod> _equipmentSets;
        private DeferredDictionary<int, ItemWod> _equipmentSubSets;
        private DeferredDictionary<int, CraftingEquipmentLevelWod> _equipmentLevels;
        private DeferredDictionary<int, List<int>> _equipmentLevelsByCharacteristicId;
        private DeferredDictionary<int, CraftingEquipmentCharacteristicWod> _equipmentCharacteristics;
        private DeferredDictionary<int, CraftingEquipmentStatWod> _equipmentStats;
        private DeferredDictionary<int, CraftingMaterialBlueprintQualityWod> _materialBlueprintQualityWeight;

        private StatFormattingHelper _formattingHelper;
        /// <summary>
        /// Fetched from MillenniumStatsSystem on first use and cached afterwards. That system must
        /// be available before any stat-combining or formatting method runs.
        /// </summary>
        private StatFormattingHelper FormattingHelper
        {
            get
            {
                if(_formattingHelper == null) {
                    _formattingHelper = Systems.Get<MillenniumStatsSystem>().StatFormattingHelper;
                }
                return _formattingHelper;
            }
        }

        /// <summary>
        /// Truncated to int. A stat value of 40.9 gives 40.
        /// </summary>
        public int EquipmentInventorySize
        {
            get {
                return (int) Systems.Get<StatsSystem>().GetStatValueById(_equipmentInventorySizeStat.Id);
            }
        }

        /// <summary>
        /// The player's crafting level, truncated to int. Blueprint filtering and material
        /// deprecation both compare equipment levels against this value.
        /// </summary>
        public int CurrentBlueprintLevel
        {
            get
            {
                return (int) Systems.Get<StatsSystem>().GetStatValueById(_equipmentCraftingLevel.Id);
            }
        }

        /// <summary>
        /// Wraps the protobuf task and at once schedules the local completion notification, using
        /// the task's SecondsLeft.
        /// </summary>
        private void StartCraftingTask(ManufacturingTask protobufTask)
        {
            CurrentTask = new CraftingTask(protobufTask, false);
            ScheduleLocalNotification(CurrentTask);
        }

        /// <summary>
        /// Reads and localizes the task name before CurrentTask is cleared, because the cancelled
        /// notification needs it afterwards. It also cancels any pending local push of type
        /// CRAFTING. CurrentTask must be non-null on entry.
        /// </summary>
        public void CancelCraftingTask()
        {
            string originalTaskName = Systems.Get<LocalizationSystem>().Text(CurrentTask.Name);
            string title = Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format("CRAFTING");
            CurrentTask = null;
            EventsManager.SendEvent<CancelLocalNotificationEvent>(new CancelLocalNotificationEvent(LocalNotificationType.CRAFTING));
            EventsManager.SendEvent(new NotificationEvent(title, _notificationCraftingCancelled.Id, originalTaskName));
        }

        /// <summary>
        /// A second call for the same type is how a changed remaining time is pushed again.
        /// UpdateCraftingTask relies on this for every unfinished update.
        /// </summary>
        private void ScheduleLocalNotification(CraftingTask task)
        {
            EventsManager.SendEvent<ScheduleLocalNotificationEvent>(new ScheduleLocalNotificationEvent().Set(_notificationCraftingCompleted.Id, LocalNotificationType.CRAFTING, task.SecondsLeft, task.Name));
        }

        /// <summary>
        /// Cancels the pending push first, so the scheduled "completed" alert does not fire twice.
        /// It then sends the in-game completed notification with the localized name, and only after
        /// that drops CurrentTask.
        /// </summary>
        private void CompleteCraftingTask()
        {
            EventsManager.SendEvent<CancelLocalNotificationEvent>(new CancelLocalNotificationEvent(LocalNotificationType.CRAFTING));
            SentCraftingCompleteNotification(Systems.Get<LocalizationSystem>().Text(CurrentTask.Name));
            CurrentTask = null;
        }

        /// <summary>
        /// Shared by task completion and instant equipment purchases. The title comes from the
        /// CRAFTING task icon affix.
        /// </summary>
        private void SentCraftingCompleteNotification(string taskName)
        {
            string title = Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format("CRAFTING");
            EventsManager.SendEvent(new NotificationEvent(title, _notificationCraftingCompleted.Id, taskName));
        }

        /// <summary>
        /// A small state machine on the server's task. Null with a running task means completion. A
        /// task with no current one means start. A task with a current one only refreshes
        /// SecondsLeft, then either completes or reschedules. The other fields of the incoming task
        /// are not copied onto the existing CurrentTask.
        /// </summary>
        private void UpdateCraftingTask(ManufacturingTask protobufTask)
        {
            if (protobufTask == null) {
                if (CurrentTask != null) {
                    CompleteCraftingTask();
                }
            } else {
                if (CurrentTask != null) {
                    CurrentTask.SecondsLeft = protobufTask.TaskDuration.SecondsUntilEnd;
                    if (CurrentTask.IsFinished) {
                        CompleteCraftingTask();
                    } else {
                        ScheduleLocalNotification(CurrentTask);
                    }
                } else {
                    StartCraftingTask(protobufTask);
                }
            }
        }

        /// <summary>
        /// Resolves the equipment's slot through its level, then its characteristic. It opens the
        /// list screen on that slot with the piece preselected.
        /// </summary>
        public void ShowEquipmentInventory(Equipment equipment)
        {
            var level = GetEquipmentById(equipment.EquipmentSpec.LevelWodId);
            var characteristic = GetEquipmentCharacteristicById(level.CharacteristicWodId);
            EventsManager.SendEvent(new OpenScreen().Set(_craftingEquipmentListScreen.AssetName, new CraftingEquipmentListScreenParameters() {
                SelectedItemId = equipment.Id,
                SelectedSlotWodId = characteristic.EquipmentSlotWodId
            }));
        }

        /// <summary>
        /// Listeners are attached before the maps are created. Each map's capacity is the number of
        /// metadata rows or keys it is expected to hold.
        /// </summary>
        public void AwakeSystem()
        {
            AddListeners();

            _materialsCharacteristics = new DeferredDictionary<int, CraftingMaterialCharacteristicWod>(SetupMaterialsCharacteristics, _craftingMetadata.CraftingMaterialCharacteristics.Length);
            _materialFamilies = new DeferredDictionary<int, ItemWod>(SetupMaterialFamilies, _craftingMetadata.CraftingMaterialFamilies.Length);
            _materialQualities = new DeferredDictionary<int, CraftingMaterialQualityWod>(SetupMaterialQualities,  _craftingMetadata.CraftingMaterialQualities.Length);
            _materialsCharacteristicByFamilyId = new DeferredDictionary<int, List<int>>(SetupMaterialsCharacteristicByFamilyId,  _craftingMetadata.CraftingMaterialFamilies.Length);
            _materialsByCharacteristicId = new DeferredDictionary<int, List<int>>(SetupMaterialsByCharacteristicId,  _craftingMetadata.CraftingMaterialCharacteristics.Length);
            _equipmentLevels = new DeferredDictionary<int, CraftingEquipmentLevelWod>(SetupEquipmentLevels,  _craftingMetadata.CraftingEquipmentLevels.Length);
            _equipmentLevelsByCharacteristicId = new DeferredDictionary<int, List<int>>(SetupEquipmentLevelsByCharacteristicId,  _craftingMetadata.CraftingEquipmentCharacteristics.Length);
            _equipmentSlots = new DeferredDictionary<int, ItemWod>(SetupEquipmentSlots, _craftingMetadata.CraftingEquipmentSlots.Length);
            _equipmentSets = new DeferredDictionary<int, CraftingEquipmentSetWod>(SetupEquipmentSets, _craftingMetadata.CraftingEquipmentSets.Length);
            _equipmentSubSets = new DeferredDictionary<int, ItemWod>(SetupEquipmentSubSets, _craftingMetadata.CraftingEquipmentSubSets.Length);
            _equipmentCharacteristics = new DeferredDictionary<int, CraftingEquipmentCharacteristicWod>(SetupEquipmentCharacteristics,  _craftingMetadata.CraftingEquipmentCharacteristics.Length);
            _equipmentStats = new DeferredDictionary<int, CraftingEquipmentStatWod>(SetupEquipmentStats,  _craftingMetadata.CraftingEquipmentStats.Length);
            _materialBlueprintQualityWeight = new DeferredDictionary<int, CraftingMaterialBlueprintQualityWod>(SetupMaterialBlueprintQualityWeight,  _craftingMetadata.CraftingMaterialQualityWeight.Length);
        }

        /// <summary>
        /// All subscriptions go through this.Listeners(), so the single RemoveAll in OnDestroy
        /// removes every one of them.
        /// </summary>
        private void AddListeners()
        {
            this.Listeners().Add<ConnectionLostEvent>(OnConnectionLostEvent)
                .Add<ServerCraftingInventoryUpdatedEvent>(OnServerCraftingInventoryUpdatedEvent)
                .Add<ServerAddInstantEquipmentEvent>(OnServerAddInstantEquipmentEvent)
                .Add<ServerUpdateCraftingTaskEvent>(OnServerUpdateCraftingTaskEvent)
                .Add<ServerHeroEquipmentUpdatedEvent>(OnServerHeroEquipmentUpdatedEvent)
                .Add<ServerMaterialCrateUsedEvent>(OnServerMaterialCrateUsedEvent)
                .Add<ServerCraftingEquipmentDisassembledEvent>(OnServerCraftingEquipmentDisassembledEvent)
                .Add<ServerFusedMaterialEvent>(OnServerFusedMaterialEvent)
                .Add<ServerEquipmentCrateUsedEvent>(OnServerEquipmentCrateUsedEvent);
        }

        /// <summary>
        /// Opens the result dialog with the result id first, then raises CraftingMaterialFusedEvent
        /// with the source id first. The two calls use opposite argument orders. Inventory counts
        /// are not changed here.
        /// </summary>
        private void OnServerFusedMaterialEvent(ServerFusedMaterialEvent eventData)
        {
            EventsManager.SendEvent(new OpenDialog().Set(_craftingMaterialsFusionResultDialog.AssetName, new CraftingFusionResultDialogParameters().Set(eventData.ResultMaterialId, eventData.MaterialId)));
            EventsManager.SendEvent(new CraftingMaterialFusedEvent().Set(eventData.MaterialId, eventData.ResultMaterialId));
        }

        /// <summary>
        /// Unequips first, and HeroEquipmentUpdatedEvent is raised only if the piece was worn. The
        /// piece then leaves the owned map. AddMaterialsToInventory raises
        /// CraftingInventoryUpdatedEvent before the reward dialog opens.
        /// </summary>
        private void OnServerCraftingEquipmentDisassembledEvent(ServerCraftingEquipmentDisassembledEvent eventData)
        {
            if (_heroEquipment.Contains(eventData.EquipmentId)) {
                _heroEquipment.Remove(eventData.EquipmentId);
                EventsManager.SendEvent(new HeroEquipmentUpdatedEvent());
            }

            _playerOwnedEquipment.Remove(eventData.EquipmentId);

            AddMaterialsToInventory(eventData.ReceivedMaterials);

            EventsManager.SendEvent(new OpenDialog().Set(_craftingItemListDialog.AssetName, new CraftingItemListDialogParameters() { Items = eventData.ReceivedMaterials, Title = _craftingDisassembleDialogTitleLocKey.Key }));
        }

        /// <summary>
        /// Adds each amount to the existing count and creates missing keys at 0. If id 7 holds 3
        /// and the items list it twice with 2 each, it ends at 7. One inventory event is raised
        /// after the whole list is applied.
        /// </summary>
        private void AddMaterialsToInventory(List<Quantity> items)
        {
            for (int i = 0; i < items.Count; i++) {
                Quantity item = items[i];

                if (!_playerOwnedMaterials.ContainsKey(item.WodId))
                    _playerOwnedMaterials.Add(item.WodId, 0);

                _playerOwnedMaterials[item.WodId] += item.Amount;
            }

            EventsManager.SendEvent<CraftingInventoryUpdatedEvent>();
        }

        /// <summary>
        /// Title arguments are the number of crates used and the localized crate name. The loc key
        /// is formatted with them, not used as a bare key.
        /// </summary>
        private void OnServerMaterialCrateUsedEvent(ServerMaterialCrateUsedEvent eventData)
        {
            AddMaterialsToInventory(eventData.Materials);
            string title = Systems.Get<LocalizationSystem>().Text(_craftingOpenCratesTitleLocKey, eventData.UsedItems.Amount, Systems.Get<LocalizationSystem>().Text(Systems.Get<ConsumablesSystem>().GetName(eventData.UsedItems.WodId)));
            EventsManager.SendEvent(new OpenDialog().Set(_craftingItemListDialog.AssetName, new CraftingItemListDialogParameters() { Items = eventData.Materials, Title = title }));
        }

        /// <summary>
        /// Does nothing when the list is null or empty. Ids already owned are skipped by
        /// AddNewEquipmentToPlayerInventory, but the dialog still lists every item the event
        /// carried.
        /// </summary>
        private void OnServerEquipmentCrateUsedEvent(ServerEquipmentCrateUsedEvent eventData)
        {
            if (eventData.Equipment != null && eventData.Equipment.Count > 0) {
                for (int i = 0; i < eventData.Equipment.Count; i++) {
                    Equipment equipment = eventData.Equipment[i];
                    AddNewEquipmentToPlayerInventory(equipment);
                }

                EventsManager.SendEvent<CraftingInventoryUpdatedEvent>(); 

                string title = Systems.Get<LocalizationSystem>().Text(_craftingOpenCratesTitleLocKey, eventData.UsedItems.Amount, Systems.Get<LocalizationSystem>().Text(Systems.Get<ConsumablesSystem>().GetName(eventData.UsedItems.WodId)));
                EventsManager.SendEvent(new OpenDialog().Set(_craftingItemListDialog.AssetName, new CraftingItemListDialogParameters() { EquipmentItems = eventData.Equipment, Title = title }));
            }
        }

        /// <summary>
        /// Replaces the list rather than merging, so an empty event unequips everything locally.
        /// </summary>
        private void OnServerHeroEquipmentUpdatedEvent(ServerHeroEquipmentUpdatedEvent eventData)
        {
            _heroEquipment.Clear();
            _heroEquipment.AddRange(eventData.Equipment);

            EventsManager.SendEvent<HeroEquipmentUpdatedEvent>();
        }

        /// <summary>
        /// Raised after the state change, so listeners get null when the task has just completed.
        /// </summary>
        private void OnServerUpdateCraftingTaskEvent(ServerUpdateCraftingTaskEvent eventData)
        {
            UpdateCraftingTask(eventData.Task);
            EventsManager.SendEvent(new CraftingTaskUpdatedEvent().Set(CurrentTask));
        }

        /// <summary>
        /// The inventory event and the completed notification fire only when the id was not already
        /// owned. A repeated event for the same item stays silent.
        /// </summary>
        private void OnServerAddInstantEquipmentEvent(ServerAddInstantEquipmentEvent eventData)
        {
            if (AddNewEquipmentToPlayerInventory(eventData.Equipment)) {
                EventsManager.SendEvent<CraftingInventoryUpdatedEvent>();

                // Send crafting complete notification
                SentCraftingCompleteNotification(GetEquipmentNameByLevelAndQuality(eventData.Equipment.EquipmentSpec.LevelWodId, eventData.Equipment.EquipmentSpec.Quality));
            }
        }

        /// <summary>
        /// Keeps the first object seen for an id and ignores later copies. Returns true only when a
        /// new entry was stored.
        /// </summary>
        private bool AddNewEquipmentToPlayerInventory(Equipment equipment)
        {
            bool added = false;
            if(!_playerOwnedEquipment.ContainsKey(equipment.Id)) {
                _playerOwnedEquipment.Add(equipment.Id, equipment);
                added = true;
            }
            return added;
        }

        /// <summary>
        /// Each inventory type is a full snapshot. All clears and reloads both maps. Repeated
        /// material ids keep the last amount, while a repeated equipment id makes Dictionary.Add
        /// throw.
        /// </summary>
        private void OnServerCraftingInventoryUpdatedEvent(ServerCraftingInventoryUpdatedEvent eventData)
        {
            if (eventData.Type == InventoryType.Materials || eventData.Type == InventoryType.All) {
                _playerOwnedMaterials.Clear();
                for (int i = 0; i < eventData.Materials.Count; i++) {
                    Quantity materialQuantity = eventData.Materials[i];
                    _playerOwnedMaterials[materialQuantity.WodId] = materialQuantity.Amount;
                }
            }

            if (eventData.Type == InventoryType.Equipment || eventData.Type == InventoryType.All) {
                _playerOwnedEquipment.Clear();
                for (int i = 0; i < eventData.Equipment.Count; i++) {
                    Equipment equipment = eventData.Equipment[i];
                    _playerOwnedEquipment.Add(equipment.Id, equipment);
                }
            }

            EventsManager.SendEvent<CraftingInventoryUpdatedEvent>();
        }

        private void OnConnectionLostEvent(ConnectionLostEvent eventData)
        {

        }

        public void PostAwakeSystem()
        {

        }

        /// <summary>
        /// Runs when Unity destroys the component and removes every listener added in AddListeners.
        /// </summary>
        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Static so that it can be passed to List.Sort. Comparing second against first sorts
        /// higher quality first: qualities 2, 5 and 3 end as 5, 3, 2.
        /// </summary>
        private static int CompareMaterialsByQuality(int firstMaterialId, int secondMaterialId)
        {
            CraftingMaterialQualityWod firstMaterial = Systems.Get<CraftingSystem>().GetMaterialById(firstMaterialId);
            CraftingMaterialQualityWod secondMaterial = Systems.Get<CraftingSystem>().GetMaterialById(secondMaterialId);
            return secondMaterial.Quality.CompareTo(firstMaterial.Quality);
        }

        //
        // Setup custom maps after metadata load
        //

        private void SetupMaterialsCharacteristics(IDictionary<int, CraftingMaterialCharacteristicWod> materialsCharacteristics)
        {
            // Keyed by characteristic id. Ids must be unique, because Add rejects a second row
            // with the same key.
            for (int i = 0; i < _craftingMetadata.CraftingMaterialCharacteristics.Length; i++) {
                CraftingMaterialCharacteristicWod material = _craftingMetadata.CraftingMaterialCharacteristics[i];
                materialsCharacteristics.Add(material.Id, material);
            }
        }

        private void SetupMaterialFamilies(IDictionary<int, ItemWod> materialFamilies)
        {
            for (int i = 0; i < _craftingMetadata.CraftingMaterialFamilies.Length; i++) {
                ItemWod family = _craftingMetadata.CraftingMaterialFamilies[i];
                materialFamilies.Add(family.Id, family);
            }
        }

        private void SetupMaterialQualities(IDictionary<int, CraftingMaterialQualityWod> materialQualities)
        {
            for (int i = 0; i < _craftingMetadata.CraftingMaterialQualities.Length; i++) {
                CraftingMaterialQualityWod material = _craftingMetadata.CraftingMaterialQualities[i];
                materialQualities.Add(material.Id, material);
            }
        }

        /// <summary>
        /// Groups characteristic ids under their family id, keeping metadata order within each
        /// family.
        /// </summary>
        private void SetupMaterialsCharacteristicByFamilyId(IDictionary<int, List<int>> materialsCharacteristicByFamilyId)
        {
            for (int i = 0; i < _craftingMetadata.CraftingMaterialCharacteristics.Length; i++) {
                CraftingMaterialCharacteristicWod characteristicMaterial = _craftingMetadata.CraftingMaterialCharacteristics[i];
                if (!materialsCharacteristicByFamilyId.ContainsKey(characteristicMaterial.FamilyWodId))
                    materialsCharacteristicByFamilyId.Add(characteristicMaterial.FamilyWodId, new List<int>());
                materialsCharacteristicByFamilyId[characteristicMaterial.FamilyWodId].Add(characteristicMaterial.Id);
            }
        }

        /// <summary>
        /// Groups material quality ids by characteristic, then sorts each group highest quality
        /// first. The sort calls GetMaterialById through Systems.Get, so _materialQualities must be
        /// reachable while this runs.
        /// </summary>
        private void SetupMaterialsByCharacteristicId(IDictionary<int, List<int>> materialsByCharacteristicId)
        {
            for (int i = 0; i < _craftingMetadata.CraftingMaterialQualities.Length; i++) {
                CraftingMaterialQualityWod material = _craftingMetadata.CraftingMaterialQualities[i];
                if (!materialsByCharacteristicId.ContainsKey(material.CharacteristicWodId))
                    materialsByCharacteristicId.Add(material.CharacteristicWodId, new List<int>());
                materialsByCharacteristicId[material.CharacteristicWodId].Add(material.Id);
            }
            foreach (List<int> materials in materialsByCharacteristicId.Values) {
                materials.Sort(CompareMaterialsByQuality);
            }
        }

        /// <summary>
        /// Keyed by level id, which is the id that GetEquipmentById and
        /// Equipment.EquipmentSpec.LevelWodId use.
        /// </summary>
        private void SetupEquipmentLevels(IDictionary<int, CraftingEquipmentLevelWod> equipmentLevels)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentLevels.Length; i++) {
                CraftingEquipmentLevelWod level = _craftingMetadata.CraftingEquipmentLevels[i];
                equipmentLevels.Add(level.Id, level);
            }
        }

        /// <summary>
        /// Lists keep metadata order. GetEquimentLevelsToCraftBySlotAndSetAndMaterialIds walks them
        /// from the end. This callback also records each distinct level number in
        /// _equipmentLevelType.
        /// </summary>
        private void SetupEquipmentLevelsByCharacteristicId(IDictionary<int, List<int>> equipmentLevelsByCharacteristicId)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentLevels.Length; i++) {
                CraftingEquipmentLevelWod level = _craftingMetadata.CraftingEquipmentLevels[i];
                if(!_equipmentLevelType.Contains(level.Level)) {
                    _equipmentLevelType.Add(level.Level);
                }
                if (!equipmentLevelsByCharacteristicId.ContainsKey(level.CharacteristicWodId))
                    equipmentLevelsByCharacteristicId.Add(level.CharacteristicWodId, new List<int>());
                equipmentLevelsByCharacteristicId[level.CharacteristicWodId].Add(level.Id);
            }
        }

        private void SetupEquipmentSlots(IDictionary<int, ItemWod> equipmentSlots)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentSlots.Length; i++) {
                ItemWod slot = _craftingMetadata.CraftingEquipmentSlots[i];
                equipmentSlots.Add(slot.Id, slot);
            }
        }

        private void SetupEquipmentSets(IDictionary<int, CraftingEquipmentSetWod> equipmentSets)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentSets.Length; i++) {
                CraftingEquipmentSetWod set = _craftingMetadata.CraftingEquipmentSets[i];
                equipmentSets.Add(set.Id, set);
            }
        }

        private void SetupEquipmentSubSets(IDictionary<int, ItemWod> equipmentSubSets)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentSubSets.Length; i++) {
                ItemWod set = _craftingMetadata.CraftingEquipmentSubSets[i];
                equipmentSubSets.Add(set.Id, set);
            }
        }

        private void SetupEquipmentCharacteristics(IDictionary<int, CraftingEquipmentCharacteristicWod> equipmentCharacteristics)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentCharacteristics.Length; i++) {
                CraftingEquipmentCharacteristicWod characteristic = _craftingMetadata.CraftingEquipmentCharacteristics[i];
                equipmentCharacteristics.Add(characteristic.Id, characteristic);
            }
        }

        /// <summary>
        /// Builds a slot-to-characteristics grouping with the same pattern as the other grouping
        /// callbacks.
        /// </summary>
        private void SetupEquipmentCharacteristicBySlotId(IDictionary<int, List<int>> equipmentCharacteristicBySlotId)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentCharacteristics.Length; i++) {
                CraftingEquipmentCharacteristicWod characteristic = _craftingMetadata.CraftingEquipmentCharacteristics[i];
                if (!equipmentCharacteristicBySlotId.ContainsKey(characteristic.EquipmentSlotWodId))
                    equipmentCharacteristicBySlotId.Add(characteristic.EquipmentSlotWodId, new List<int>());
                equipmentCharacteristicBySlotId[characteristic.EquipmentSlotWodId].Add(characteristic.Id);
            }
        }

        /// <summary>
        /// Builds a set-to-characteristics grouping. The key is EquipmentSetWodId rather than the
        /// slot.
        /// </summary>
        private void SetupEquipmentCharacteristicBySetId(IDictionary<int, List<int>> equipmentCharacteristicBySetId)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentCharacteristics.Length; i++) {
                CraftingEquipmentCharacteristicWod characteristic = _craftingMetadata.CraftingEquipmentCharacteristics[i];
                if (!equipmentCharacteristicBySetId.ContainsKey(characteristic.EquipmentSetWodId))
                    equipmentCharacteristicBySetId.Add(characteristic.EquipmentSetWodId, new List<int>());
                equipmentCharacteristicBySetId[characteristic.EquipmentSetWodId].Add(characteristic.Id);
            }
        }

        private void SetupEquipmentStats(IDictionary<int, CraftingEquipmentStatWod> equipmentStats)
        {
            for (int i = 0; i < _craftingMetadata.CraftingEquipmentStats.Length; i++) {
                CraftingEquipmentStatWod stat = _craftingMetadata.CraftingEquipmentStats[i];
                equipmentStats.Add(stat.Id, stat);
            }
        }

        /// <summary>
        /// Keyed by the row's Quality, not its Id. Each quality must appear once, and lookups
        /// elsewhere index it with a quality number from 1 to 6.
        /// </summary>
        private void SetupMaterialBlueprintQualityWeight(IDictionary<int, CraftingMaterialBlueprintQualityWod> materialBlueprintQualityWeight)
        {
            for (int i = 0; i < _craftingMetadata.CraftingMaterialQualityWeight.Length; i++) {
                CraftingMaterialBlueprintQualityWod craftingMaterialBlueprintQualityWod = _craftingMetadata.CraftingMaterialQualityWeight[i];
                materialBlueprintQualityWeight.Add(craftingMaterialBlueprintQualityWod.Quality, craftingMaterialBlueprintQualityWod);
            }
        }

        //
        // Equipment API
        //

        public List<double> GetEquipmentBlueprintCapabilties(List<int> usedMaterials)
        {
            // Returns a distribution over qualities 1 to 6, with index i meaning quality i+1. Each
            // material adds its quality row's weights for every quality up to its own. Qualities
            // below the lowest material are then zeroed, and the whole list is scaled to sum to 1.
            List<double> capabilities = new List<double>(CraftingSystem.CRAFTING_MAX_QUALITY);

            for (int i = CraftingSystem.CRAFTING_MIN_QUALITY; i <= CraftingSystem.CRAFTING_MAX_QUALITY; ++i)
            {
                capabilities.Add(0);
            }

            // int.MaxValue is a sentinel meaning no real material was seen. In that case the
            // zeroing step is skipped.
            int minQuality = int.MaxValue;

            for (int i = 0; i < usedMaterials.Count; i++)
            {
                int usedMaterialId = usedMaterials[i];

                // -1 marks an empty slot, as produced by GetFittedMaterialsForEquipmentLevel. Such
                // a slot adds nothing but still counts in usedMaterials.Count.
                if (usedMaterialId != -1)
                {
                    CraftingMaterialQualityWod material = GetMaterialById(usedMaterialId);
                    CraftingMaterialBlueprintQualityWod blueprintQuality = _materialBlueprintQualityWeight[material.Quality];

                    minQuality = Mathf.Min(material.Quality, minQuality);

                    // If every weight were 1, a quality 3 material adds [1,1,1,0,0,0] and a
                    // quality 5 material adds [1,1,1,1,1,0], giving [2,2,2,1,1,0].
                    for (int j = 0; j < material.Quality; ++j)
                    {
                        capabilities[j] += blueprintQuality.Weights.GetWeightForQuality(j + 1);
                    }
                }
            }

            // In the example the lowest quality is 3, so indices 0 and 1 are cleared, leaving
            // [0,0,2,1,1,0]. No result can be below the weakest material used.
            if (minQuality != int.MaxValue)
            {
                for (int i = 0; i < minQuality - 1; ++i)
                {
                    capabilities[i] = 0;
                }
            }

            // Dividing by the count and then normalizing turns [0,0,2,1,1,0] into [0,0,1,.5,.5,0]
            // and then [0,0,.5,.25,.25,0]. When every weight is zero the averaged zeros are
            // returned unscaled.
            double totalCapabilities = 0;

            for (int i = 0; i < capabilities.Count; ++i)
            {
                capabilities[i] /= usedMaterials.Count;
                totalCapabilities += capabilities[i];
            }

            if (totalCapabilities > 0)
            {
                for (int i = 0; i < capabilities.Count; ++i)
                {
                    capabilities[i] = capabilities[i] / totalCapabilities;
                }
            }

            return capabilities;
        }

        /// <summary>
        /// Picks one owned material per MaterialCosts entry, and the result list lines up with
        /// MaterialCosts. A material is reused only while the count picked stays below the amount
        /// owned. -1 is stored when nothing is left.
        /// </summary>
        public List<int> GetFittedMaterialsForEquipmentLevel(int equipmentLevelId)
        {
            CraftingEquipmentLevelWod equipment = GetEquipmentById(equipmentLevelId);
            Dictionary<int, int> materialsAmount = new Dictionary<int, int>(equipment.MaterialCosts.Count);
            List<int> fittedMaterials = new List<int>(equipment.MaterialCosts.Count);

            for (int i = 0; i < equipment.MaterialCosts.Count; ++i)
            {
                int costCharacteristic = equipment.MaterialCosts[i].Id;
                Dictionary<int, long> availableMaterials = GetAvailableMaterialsForCharacteristic(costCharacteristic);

                // If the level needs the same characteristic twice and material A is owned once,
                // the first entry takes A. The second entry skips A and takes the next key, or
                // gets -1.
                int selectedMaterial = -1;
                foreach (int material in availableMaterials.Keys)
                {
                    if (materialsAmount.ContainsKey(material))
                    {
                        int amount = materialsAmount[material];
                        if (amount < availableMaterials[material])
                        {
                            selectedMaterial = material;
                            materialsAmount[material]++;
                            break;
                        }
                    }
                    else
                    {
                        materialsAmount.Add(material, 1);
                        selectedMaterial = material;
                        break;
                    }
                }

                fittedMaterials.Add(selectedMaterial);
            }

            return fittedMaterials;
        }

        /// <summary>
        /// Only materials with an amount above 0 are kept. Materials are added in the order of
        /// GetMaterialsByCharacteristicId, which is highest quality first.
        /// </summary>
        public Dictionary<int, long> GetAvailableMaterialsForCharacteristic(int materialCharacteristic)
        {
            List<int> materials = GetMaterialsByCharacteristicId(materialCharacteristic);
            Dictionary<int, long> availableMaterials = new Dictionary<int, long>(materials.Count);

            for (int i = 0; i < materials.Count; ++i)
            {
                long amount = GetOwnedMaterialAmountById(materials[i]);
                if (amount > 0)
                {
                    availableMaterials.Add(materials[i], amount);
                }
            }

            return availableMaterials;
        }

        /// <summary>
        /// For each core stat of the level's characteristic, takes the scaling coefficient at the
        /// equipment level, multiplies it by the level's CoreStats coefficient, applies the quality
        /// factor, and rounds up to the stat's rounding step. The result is keyed by stat id.
        /// </summary>
        public Dictionary<int, double> GetEquipmentStatsByEquipmentLevelIdAndQuality(int equipmentLevelId, int quality)
        {
            CraftingEquipmentLevelWod equipment = GetEquipmentById(equipmentLevelId);

            CraftingEquipmentCharacteristicWod characteristic = GetEquipmentCharacteristicById(equipment.CharacteristicWodId);
            Dictionary<int, double> stats = new Dictionary<int, double>(characteristic.CoreStats.Count);

            for (int i = 0; i < characteristic.CoreStats.Count; ++i)
            {
                TargetWod targetStat = characteristic.CoreStats[i];
                CraftingEquipmentStatWod statDescription = _equipmentStats[targetStat.TargetWodId];

                if (statDescription != null)
                {
                    CraftingEquipmentStatPerQualityWod perQualityStat = statDescription.DefaultStatPerQuality.Find(temp => temp.Quality == quality);
                    CraftingEquipmentStatScaleValueWod scaleValue = statDescription.StatsLevelScalingValue.Find(temp => temp.Level == equipment.Level);

                    // The quality row is looked up by the requested quality and the scaling row by
                    // this level's Level number. Both are expected to exist in the stat's
                    // metadata.
                    double statValue = scaleValue.ScaleValueCoeficient * equipment.StatsCoeficients.CoreStats;

                    StatFormatter formatter = FormattingHelper.GetStatFormatter(statDescription.Id);

                    // Additive and multiplicative stats scale only the part above 1. With base 3
                    // and factor 1.5 this gives 3*0.5+1 = 2.5. Other stats scale the whole value,
                    // so 3*1.5 = 4.5.
                    if (formatter != null
                        && (formatter.Type == StatModifierType.Additive || formatter.Type == StatModifierType.Multiplicative))
                    {
                        statValue = (statValue * (perQualityStat.DefaultCoreStat - 1)) + 1;
                    }
                    else
                    {
                        statValue *= perQualityStat.DefaultCoreStat;
                    }

                    // Rounds up to a multiple of StatRounding. With a rounding step of 1, the
                    // value 2.5 becomes 3 and 4.5 becomes 5.
                    double roundedValue = System.Math.Ceiling(statValue / perQualityStat.StatRounding) * perQualityStat.StatRounding;

                    stats.Add(statDescription.Id, roundedValue);
                }
            }

            return stats;
        }

        /*
         * Returns a dictionary where the key is the equipment level and the value is a list of the required blueprints. 
         */
        public Dictionary<int, List<CraftingEquipmentLevelWod>> GetEquimentLevelsToCraftBySlotAndSetAndMaterialIds(int equipmentSlotId, int equipmentSetId, int materialQualityId = -1)
        {
            // Looks up the blueprint level once, so every level in the call is compared against
            // the same value.
            Dictionary<int, List<CraftingEquipmentLevelWod>> equipmentList = new Dictionary<int, List<CraftingEquipmentLevelWod>>();
            int currentBlueprintLevel = CurrentBlueprintLevel;
            CraftingMaterialQualityWod materialQuality = materialQualityId != -1 ? GetMaterialById(materialQualityId) : null;

            for (int i = 0; i < _craftingMetadata.CraftingEquipmentBlueprints.Length; ++i)
            {
                CraftingEquipmentBlueprintWod blueprint = _craftingMetadata.CraftingEquipmentBlueprints[i];
                if (AreRequirementsFulfilled(blueprint.Requirements))
                {
                    CraftingEquipmentCharacteristicWod characteristic = GetEquipmentCharacteristicById(blueprint.EquipmentCharacteristicWodId);

                    // -1 matches any slot or set. GetBlueprintsAmountByMaterialId passes -1 for
                    // both and filters only by material.
                    bool slotEqualsToBlueprintCondition = equipmentSlotId == -1 || characteristic.EquipmentSlotWodId == equipmentSlotId;
                    bool setEqualsToBlueprintCondition = equipmentSetId == -1 || characteristic.EquipmentSetWodId == equipmentSetId;

                    if (slotEqualsToBlueprintCondition && setEqualsToBlueprintCondition)
                    {
                        List<int> equipmentIds = _equipmentLevelsByCharacteristicId[characteristic.Id];
                        // Walks the characteristic's level ids from last to first in metadata
                        // order. Each list in the result therefore ends up in reverse metadata
                        // order.
                        for (int j = equipmentIds.Count - 1; j >= 0; --j)
                        {
                            CraftingEquipmentLevelWod equipment = GetEquipmentById(equipmentIds[j]);
                            if (equipment.Level <= currentBlueprintLevel)
                            {
                                // With no material filter, every level at or below the blueprint
                                // level passes. With a filter, a level passes only if one of its
                                // MaterialCosts ids equals the material's characteristic. An
                                // unknown material id leaves materialQuality null, so nothing
                                // passes.
                                bool materialCondition = materialQualityId == -1;

                                if (materialQuality != null)
                                {
                                    for (int k = 0; k < equipment.MaterialCosts.Count; ++k)
                                    {
                                        if (equipment.MaterialCosts[k].Id == materialQuality.CharacteristicWodId)
                                        {
                                            materialCondition = true;
                                            break;
                                        }
                                    }
                                }

                                if (materialCondition)
                                {
                                    if (!equipmentList.ContainsKey(equipment.Level))
                                    {
                                        equipmentList.Add(equipment.Level, new List<CraftingEquipmentLevelWod>());
                                    }
                                    equipmentList[equipment.Level].Add(equipment);
                                }
                            }
                        }
                    }
                }
            }

            return equipmentList;
        }

        /// <summary>
        /// Counts entries across all level groups for blueprints that can use this material, with
        /// no slot or set filter.
        /// </summary>
        public int GetBlueprintsAmountByMaterialId(int materialQualityId)
        {
            int blueprints = 0;

            Dictionary<int, List<CraftingEquipmentLevelWod>> equipmentList = GetEquimentLevelsToCraftBySlotAndSetAndMaterialIds(-1, -1, materialQualityId);

            foreach (KeyValuePair<int, List<CraftingEquipmentLevelWod>> level in equipmentList)
            {
                blueprints += level.Value.Count;
            }

            return blueprints;
        }

        /// <summary>
        /// A null or empty list counts as fulfilled. The loop stops at the first requirement that
        /// is not met.
        /// </summary>
        public bool AreRequirementsFulfilled(List<ActualRequirementWod> requirements)
        {
            bool fulfilled = true;

            if (requirements != null)
            {
                RequirementsSystem requirementsSystem = Systems.Get<RequirementsSystem>();
                for (int i = 0; i < requirements.Count && fulfilled; ++i)
                {
                    fulfilled = requirementsSystem.GetFulfilled(requirements[i]);
                }
            }

            return fulfilled;
        }

        /// <summary>
        /// Sums the cheapest pack cost for each cost the player cannot already cover, plus a
        /// time-skip cost for the full crafting time. Costs with no pack option add nothing.
        /// </summary>
        public double GetInstantPriceForEquipment(int equipmentLevelId, List<int> usedMaterials)
        {
            double instantPrice = 0;

            ConsumableSuggester consumableSuggester = Systems.Get<ConsumablesSystem>().ConsumableSuggester;
            var timeSkipInstantBuyMappings = Systems.Get<ConsumablesSystem>().ConsumablesMetadata.TimeSkipInstantBuyMappings;

            List<IQuantityItemWod> requirements = GetCostsRequirements(equipmentLevelId, usedMaterials);
            for (int i = 0; i < requirements.Count; ++i)
            {
                IQuantityItemWod requirement = requirements[i];

                // Costs the player already meets are free, so only shortfalls are priced.
                if (Systems.Get<RequirementsSystem>().GetFulfilled(requirement))
                {
                    continue;
                }

                ConsumableSuggester.ConsumablePackOption selectedOption = consumableSuggester.GetBestResourcePackOption(requirement.Id, requirement.IntegerQuantity);
                if (selectedOption != null)
                {
                    instantPrice += selectedOption.TotalCost;
                }
            }

            // Only the first time-skip mapping is used. The skip is priced only when the computed
            // time is above zero.
            if (timeSkipInstantBuyMappings.Length > 0)
            {
                long costInSec = GetManufacturingTimeSeconds(equipmentLevelId, usedMaterials);

                if (costInSec > 0)
                {
                    ConsumableSuggester.ConsumablePackOption premiumCoinConsumableOption = consumableSuggester.GetBestTimeSkipOption(timeSkipInstantBuyMappings[0].Id, costInSec);
                    instantPrice += premiumCoinConsumableOption.TotalCost;
                }
            }

            return instantPrice;
        }

        /// <summary>
        /// Base time times the average material reduction, divided by the speed stat, then
        /// truncated. 3600 s with reduction 0.8 and speed 2 gives 1440 s. A null usedMaterials
        /// makes the reduction 0, so the time is 0.
        /// </summary>
        public long GetManufacturingTimeSeconds(int equipmentLevelId, List<int> usedMaterials)
        {
            CraftingEquipmentLevelWod equipment = GetEquipmentById(equipmentLevelId);

            double craftingSpeedCoef = Systems.Get<StatsSystem>().GetStatValueById(this._craftingEquipmentSpeedCoefStat.Id);
            double qualityCostAndTimeReductionCoef = GetQualityCostAndTimeReductionByMaterials(usedMaterials);

            return (long)(((double)equipment.CraftingTimeSeconds * qualityCostAndTimeReductionCoef) / craftingSpeedCoef);
        }

        /// <summary>
        /// Each base cost is scaled by the cost stat and by the average material reduction. 100
        /// with a stat of 1.0 and a reduction of 0.8 gives 80. The quantities stay doubles here,
        /// and callers read IntegerQuantity where they need whole amounts.
        /// </summary>
        public List<IQuantityItemWod> GetCostsRequirements(int equipmentLevelId, List<int> usedMaterials)
        {
            CraftingEquipmentLevelWod equipment = GetEquipmentById(equipmentLevelId);
            List<IQuantityItemWod> requirements = new List<IQuantityItemWod>(equipment.Costs.Count);

            double craftingCostCoef = Systems.Get<StatsSystem>().GetStatValueById(this._craftingEquipmentCostCoefStat.Id);
            double qualityCostAndTimeReductionCoef = GetQualityCostAndTimeReductionByMaterials(usedMaterials);

            for (int i = 0; i < equipment.Costs.Count; ++i)
            {
                IQuantityItemWod cost = equipment.Costs[i];
                requirements.Add(new QuantityItemWod() { _id = cost.Id, Quantity = cost.Quantity * craftingCostCoef * qualityCostAndTimeReductionCoef });
            }

            return requirements;
        }

        /// <summary>
        /// Averages QualityCostAndTimeReduction over the used materials. Returns 0 when the list is
        /// null.
        /// </summary>
        private double GetQualityCostAndTimeReductionByMaterials(List<int> usedMaterials)
        {
            double qualityCostAndTimeReduction = 0;

            if (usedMaterials != null)
            {
                for (int i = 0; i < usedMaterials.Count; ++i)
                {
                    CraftingMaterialQualityWod materialQuality = GetMaterialById(usedMaterials[i]);
                    // An id with no material, such as the empty-slot marker -1, is counted as
                    // quality 1. Qualities 2 and -1 therefore average the reductions of rows 2 and
                    // 1.
                    CraftingMaterialBlueprintQualityWod materialBlueprintQuality = materialQuality != null ? _materialBlueprintQualityWeight[materialQuality.Quality] : _materialBlueprintQualityWeight[1];
                    qualityCostAndTimeReduction += materialBlueprintQuality.QualityCostAndTimeReduction;
                }
                qualityCostAndTimeReduction /= usedMaterials.Count;
            }

            return qualityCostAndTimeReduction;
        }

        /// <summary>
        /// Merges core and bonus stats into one map keyed by stat id. Repeated ids are folded
        /// together with FormattingHelper.Combine, new value first and stored value second. A null
        /// equipment gives an empty map.
        /// </summary>
        public Dictionary<int, double> GetCompareEquipmentStats(Equipment equipment)
        {
            Dictionary<int, double> stats = new Dictionary<int, double>();
            if (equipment != null)
            {

                for (int i = 0; i < equipment.CoreStats.Count; ++i)
                {
                    Stat stat = equipment.CoreStats[i];
                    if (stats.ContainsKey(stat.StatId))
                    {
                        double currentValue = stats[stat.StatId];
                        stats[stat.StatId] = FormattingHelper.Combine(stat.CurrentValue, currentValue, stat.StatId);
                    }
                    else
                    {
                        stats.Add(stat.StatId, stat.CurrentValue);
                    }

                }
                for (int i = 0; i < equipment.BonusStats.Count; ++i)
                {
                    Stat stat = equipment.BonusStats[i];
                    if (stats.ContainsKey(stat.StatId))
                    {
                        double currentValue = stats[stat.StatId];
                        stats[stat.StatId] = FormattingHelper.Combine(stat.CurrentValue, currentValue, stat.StatId);
                    }
                    else
                    {
                        stats.Add(stat.StatId, stat.CurrentValue);
                    }
                }
            }

            return stats;
        }

        /// <summary>
        /// Bonus stats whose id already exists among the core stats are folded into that core
        /// entry. The rest go to bonusStats. Both out maps are always assigned, even for null
        /// equipment.
        /// </summary>
        public void GetCompareEquipmentStats(Equipment equipment, out Dictionary<int, double> coreStats, out Dictionary<int, double> bonusStats)
        {
            coreStats = new Dictionary<int, double>();
            bonusStats = new Dictionary<int, double>();
            
            if (equipment != null)
            {
                for (int i = 0; i < equipment.CoreStats.Count; ++i)
                {
                    Stat stat = equipment.CoreStats[i];
                    // Repeated core ids overwrite rather than combine, so the last core value for
                    // an id wins. The same holds for repeated ids in bonusStats.
                    coreStats[stat.StatId] = stat.CurrentValue;
                }

                for (int i = 0; i < equipment.BonusStats.Count; ++i)
                {
                    Stat stat = equipment.BonusStats[i];
                    if (coreStats.ContainsKey(stat.StatId))
                    {
                        double currentValue = coreStats[stat.StatId];
                        coreStats[stat.StatId] = FormattingHelper.Combine(stat.CurrentValue, currentValue, stat.StatId);
                    }
                    else
                    {
                        bonusStats[stat.StatId] = stat.CurrentValue;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the overload above, repeated ids are combined within the core list and within the
        /// bonus list. A bonus stat that lands on a core entry sets IsBoosted on it.
        /// </summary>
        public void GetEquipmentStats(Equipment equipment, out Dictionary<int, EquipmentStatData> coreStats, out Dictionary<int, EquipmentStatData> bonusStats)
        {
            coreStats = new Dictionary<int, EquipmentStatData>();
            bonusStats = new Dictionary<int, EquipmentStatData>();

            if (equipment != null)
            {
                for (int i = 0; i < equipment.CoreStats.Count; ++i)
                {
                    Stat stat = equipment.CoreStats[i];
                    if (coreStats.ContainsKey(stat.StatId))
                    {
                        double currentValue = coreStats[stat.StatId].StatValue;
                        // The entry is changed in place through the indexer, which compiles only
                        // because EquipmentStatData is a reference type.
                        coreStats[stat.StatId].StatValue = FormattingHelper.Combine(stat.CurrentValue, currentValue, stat.StatId);
                    }
                    else
                    {
                        coreStats.Add(stat.StatId, new EquipmentStatData(stat.StatId, stat.CurrentValue));
                    }
                }

                for (int i = 0; i < equipment.BonusStats.Count; ++i)
                {
                    Stat stat = equipment.BonusStats[i];
                    if (coreStats.ContainsKey(stat.StatId))
                    {
                        double currentValue = coreStats[stat.StatId].StatValue;
                        coreStats[stat.StatId].StatValue = FormattingHelper.Combine(stat.CurrentValue, currentValue, stat.StatId);
                        coreStats[stat.StatId].IsBoosted = true;
                    }
                    else if (bonusStats.ContainsKey(stat.StatId))
                    {
                        double currentValue = bonusStats[stat.StatId].StatValue;
                        bonusStats[stat.StatId].StatValue = FormattingHelper.Combine(stat.CurrentValue, currentValue, stat.StatId);
                    }
                    else
                    {
                        bonusStats.Add(stat.StatId, new EquipmentStatData(stat.StatId, stat.CurrentValue));
                    }
                    
                }
            }
        }

        public ItemWod[] GetEquipmentSlotList()
        {
            return _craftingMetadata.CraftingEquipmentSlots;
        }

        public string GetEquipmentNameByLevelAndQuality(int equipmentWodId, int quality)
        {
            string equipmentName = GetEquipmentNameByLevel(equipmentWodId);
            string qualityName = GetQualityName(quality);

            return _equipmentLevelNameFormat.Text(qualityName, equipmentName);
        }

        public string GetEquipmentNameByLevel(int equipmentWodId)
        {
            CraftingEquipmentLevelWod equipment = GetEquipmentById(equipmentWodId);

            return Systems.Get<LocalizationSystem>().Text(GetAffixNameId(GetEquipmentCharacteristicById(equipment.CharacteristicWodId)));
        }

        public string GetBlueprintEquipmentNameByLevel(int equipmentWodId)
        {
            return Systems.Get<LocalizationSystem>().Text(_craftingEquipmentNameWithLevelLocKey, GetEquipmentNameByLevel(equipmentWodId), GetEquipmentById(equipmentWodId).Level);
        }

        public string GetQualityName(int quality)
        {
            return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.CraftingQualityName.Format(quality));
        }

        /// <summary>
        /// Returns null for an unknown level id. Most callers dereference the result at once, so
        /// level ids coming from equipment must exist in metadata.
        /// </summary>
        public CraftingEquipmentLevelWod GetEquipmentById(int equipmentWodId)
        {
            CraftingEquipmentLevelWod equipment;
            _equipmentLevels.TryGetValue(equipmentWodId, out equipment);
            return equipment;
        }

        public ItemWod GetEquipmentSlotWodById(int equipmetSlotId)
        {
            ItemWod equipmentSlot;
            _equipmentSlots.TryGetValue(equipmetSlotId, out equipmentSlot);
            return equipmentSlot;
        }

        /// <summary>
        /// Returns the name affix key, not the localized text. It is used as CategoryNameId in
        /// OpenMainEquipmentScreen.
        /// </summary>
        public string GetEquipmentSlotNameById(int equipmetSlotId)
        {
            return GetAffixNameId(GetEquipmentSlotWodById(equipmetSlotId));
        }

        public string GetEquipmentSetNameById(int equipmentSetId)
        {
            CraftingEquipmentSetWod equipmentSet;
            _equipmentSets.TryGetValue(equipmentSetId, out equipmentSet);
            return GetAffixNameId(equipmentSet);
        }

        public Equipment GetPlayerEquipmentById(long id)
        {
            Equipment equipment;
            _playerOwnedEquipment.TryGetValue(id, out equipment);
            return equipment;
        }

        public int GetPlayerOwnedEquipmentAmount()
        {
            return _playerOwnedEquipment.Count;
        }

        /// <summary>
        /// The icon name is built from the characteristic's set name and slot name. Set and slot
        /// are read by indexer, so both must exist in the maps.
        /// </summary>
        public string GetEquipmentIcon(int equipmentLevelId)
        {
            return GetEquipmentIconByCharacteristic(GetEquipmentById(equipmentLevelId).CharacteristicWodId);
        }

        private string GetEquipmentIconByCharacteristic(int characteristicId)
        {
            CraftingEquipmentCharacteristicWod characteristic = GetEquipmentCharacteristicById(characteristicId);

            CraftingEquipmentSetWod set = _equipmentSets[characteristic.EquipmentSetWodId];
            ItemWod slot = _equipmentSlots[characteristic.EquipmentSlotWodId];

            return Systems.Get<IAffixesHolder>().Affixes.CraftingEquipmentIcon.Format(set.Name, slot.Name);
        }

        /// <summary>
        /// The argument is treated as an equipment level id. "Unknown" is returned when either the
        /// characteristic or its sub-set is missing.
        /// </summary>
        public string GetEquipmentFlavorIcon(int equipmentIcon)
        {
            CraftingEquipmentLevelWod equipment = GetEquipmentById(equipmentIcon);
            CraftingEquipmentCharacteristicWod characteristic = GetEquipmentCharacteristicById(equipment.CharacteristicWodId);
            ItemWod subSet = characteristic != null ? GetEquipmentSubSetById(characteristic.EquipmentSubSetWodId) : null;
            return subSet != null ? Systems.Get<IAffixesHolder>().Affixes.Icon.Format(subSet.Name) : "Unknown";
        }

        public ItemWod GetEquipmentSubSetById(int subsetId)
        {
            ItemWod equipmentSubSet;
            _equipmentSubSets.TryGetValue(subsetId, out equipmentSubSet);
            return equipmentSubSet;
        }

        public CraftingEquipmentCharacteristicWod GetEquipmentCharacteristicById(int characteristicId)
        {
            CraftingEquipmentCharacteristicWod characteristic;
            _equipmentCharacteristics.TryGetValue(characteristicId, out characteristic);
            return characteristic;
        }

        /// <summary>
        /// Returns null, not an empty list, when nothing is equipped. The list follows
        /// _heroEquipment order.
        /// </summary>
        public List<Equipment> GetPlayerOwnedAndEquippedEquipment()
        {
            List<Equipment> equipment = null;
            if (_heroEquipment.Count > 0)
            {
                equipment = new List<Equipment>();
                for (int i = 0; i < _heroEquipment.Count; ++i)
                {
                    equipment.Add(GetPlayerEquipmentById(_heroEquipment[i]));
                }
            }

            return equipment;
        }

        /// <summary>
        /// Among equipped pieces in this slot, returns the one with the highest might. Owned pieces
        /// in the slot are scanned in might order, and the first one that is also equipped is
        /// returned. Returns -1 when nothing is equipped at all or nothing matches.
        /// </summary>
        public long GetPlayerEquippedEquipmentIdBySlot(int equipmentSlotId)
        {
            List<Equipment> equippedEquipment = GetPlayerOwnedAndEquippedEquipment();
            if (equippedEquipment == null)
            {
                return -1;
            }

            //The owned equipment is sorted by might as returned by the method.
            List<Equipment> allEquipmentForSlot = GetPlayerOwnedEquipmentBySlotSortedByMight(equipmentSlotId);

            for (int i = 0; i < allEquipmentForSlot.Count; ++i)
            {
                Equipment fromAll = allEquipmentForSlot[i];

                for (int j = 0; j < equippedEquipment.Count; ++j)
                {
                    Equipment fromEquipped = equippedEquipment[j];
                    if (fromAll.Id == fromEquipped.Id)
                    {
                        return fromEquipped.Id;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Always returns a new list, sorted highest might first, so callers can change it without
        /// touching the owned map.
        /// </summary>
        public List<Equipment> GetPlayerOwnedEquipmentSortedByMight()
        {
            List<Equipment> playerOwnedEquipment = new List<Equipment>(_playerOwnedEquipment.Count);
            if (_playerOwnedEquipment.Count > 0)
            {
                playerOwnedEquipment.AddRange(_playerOwnedEquipment.Values);
                playerOwnedEquipment.Sort(CompareEquipmentByMight);
            }

            return playerOwnedEquipment;
        }

        /// <summary>
        /// Slot membership goes through each piece's level and then its characteristic. Every owned
        /// piece's level id must therefore exist in metadata.
        /// </summary>
        public List<Equipment> GetPlayerOwnedEquipmentBySlotSortedByMight(int slotId)
        {
            List<Equipment> playerOwnedEquipment = new List<Equipment>();
            if (_playerOwnedEquipment.Count > 0)
            {
                foreach (Equipment equipment in _playerOwnedEquipment.Values)
                {
                    CraftingEquipmentLevelWod currentEquipment = GetEquipmentById(equipment.EquipmentSpec.LevelWodId);
                    CraftingEquipmentCharacteristicWod currentCharacteristic = GetEquipmentCharacteristicById(currentEquipment.CharacteristicWodId);
                    if (currentCharacteristic.EquipmentSlotWodId == slotId)
                    {
                        playerOwnedEquipment.Add(equipment);
                    }
                }

                playerOwnedEquipment.Sort(CompareEquipmentByMight);
            }

            return playerOwnedEquipment;
        }

        /// <summary>
        /// Returns the first equipped piece, in _heroEquipment order, that sits in the same slot as
        /// the given characteristic. Returns null when nothing is equipped or no slot matches.
        /// </summary>
        public Equipment GetPlayerCompareToEquipment(int equipmentCharacteristicId)
        {
            Equipment playerEquipment = null;

            if (_heroEquipment.Count > 0)
            {
                CraftingEquipmentCharacteristicWod characteristic = GetEquipmentCharacteristicById(equipmentCharacteristicId);

                for (int i = 0; i < _heroEquipment.Count; ++i)
                {
                    Equipment currentEquipment = GetPlayerEquipmentById(_heroEquipment[i]);
                    CraftingEquipmentLevelWod currentEquipmentLevel = GetEquipmentById(currentEquipment.EquipmentSpec.LevelWodId);
                    CraftingEquipmentCharacteristicWod currentCharacteristic = GetEquipmentCharacteristicById(currentEquipmentLevel.CharacteristicWodId);

                    if (characteristic.EquipmentSlotWodId == currentCharacteristic.EquipmentSlotWodId)
                    {
                        playerEquipment = currentEquipment;
                        break;
                    }
                }
            }

            return playerEquipment;
        }

        /// <summary>
        /// Returns null when the equipped piece found is this very piece, so an item is never
        /// compared with itself.
        /// </summary>
        public Equipment GetPlayerCompareToEquipment(Equipment equipment)
        {
            CraftingEquipmentLevelWod equipmentLevel = GetEquipmentById(equipment.EquipmentSpec.LevelWodId);

            Equipment compareEquipment = GetPlayerCompareToEquipment(equipmentLevel.CharacteristicWodId);
            if (compareEquipment != null && compareEquipment.Id == equipment.Id)
            {
                compareEquipment = null;
            }
            return compareEquipment;
        }

        /// <summary>
        /// Compares second against first to sort in descending might.
        /// </summary>
        private static int CompareEquipmentByMight(Equipment equipment0, Equipment equipment1)
        {
            return equipment1.MightValue.CompareTo(equipment0.MightValue);
        }

        public bool IsEquipmentEquipped(long equipmentId)
        {
            return _heroEquipment.Contains(equipmentId);
        }

        public int GetEquipmentSlotWodId(Equipment equipment)
        {
            return GetEquipmentCharacteristicForEquipment(equipment).EquipmentSlotWodId;
        }

        private CraftingEquipmentCharacteristicWod GetEquipmentCharacteristicForEquipment(Equipment equipment)
        {
            CraftingEquipmentLevelWod level = GetEquipmentById(equipment.EquipmentSpec.LevelWodId);
            return GetEquipmentCharacteristicById(level.CharacteristicWodId);
        }

        public CraftingEquipmentSetWod GetEquipmentSetById(int setId)
        {
            return _equipmentSets[setId];
        }

        //
        // Material API
        //

        public ItemWod[] GetMaterialFamilyList()
        {
            return _craftingMetadata.CraftingMaterialFamilies;
        }

        /// <summary>
        /// The quality number is used directly as the index into TierColorConfig.
        /// </summary>
        public ConsumableTierColors.TierColor GetQualityColorConfig(int quality)
        {
            return this._qualityColorsConfig.TierColorConfig[quality];
        }

        public CraftingMaterialQualityWod GetMaterialById(int materialWodId)
        {
            CraftingMaterialQualityWod characteristic;
            _materialQualities.TryGetValue(materialWodId, out characteristic);
            return characteristic;
        }

        public CraftingMaterialCharacteristicWod GetMaterialCharacteristicById(int characteristicId)
        {
            CraftingMaterialCharacteristicWod characteristic;
            _materialsCharacteristics.TryGetValue(characteristicId, out characteristic);
            return characteristic;
        }

        public string GetMaterialName(int materialWodId, int quality)
        {
            return _materialNameFormat.Text(GetQualityName(quality), GetMaterialName(materialWodId));
        }
        
        public string GetMaterialName(int materialWodId)
        {
            return Systems.Get<LocalizationSystem>().Text(GetAffixNameId(GetMaterialCharacteristicById(GetMaterialById(materialWodId).CharacteristicWodId)));
        }

        public string GetMaterialNameWithQualityById(int materialWodId)
        {
            CraftingMaterialQualityWod materialWod = GetMaterialById(materialWodId);
            return GetMaterialName(materialWodId, materialWod.Quality);
        }

        public string GetMaterialCharacteristicNameId(int characteristicId)
        {
            return GetAffixNameId(GetMaterialCharacteristicById(characteristicId));
        }

        public string GetMaterialIconByCharacteristicId(int characteristicId)
        {
            CraftingMaterialCharacteristicWod materialCharacteristic = GetMaterialCharacteristicById(characteristicId);
            return materialCharacteristic != null ? Systems.Get<IAffixesHolder>().Affixes.Icon.Format(materialCharacteristic.Name) : "Unknown";
        }

        /// <summary>
        /// Presence in the owned map is the test, not a positive amount. The input order is kept.
        /// </summary>
        private List<int> GetOwnedMaterialsFromList(List<int> materialIds)
        {
            List<int> ownedMaterials = new List<int>();
            for (int i = 0; i < materialIds.Count; i++)
            {
                if (_playerOwnedMaterials.ContainsKey(materialIds[i]))
                {
                    ownedMaterials.Add(materialIds[i]);
                }
            }
            return ownedMaterials;
        }

        /// <summary>
        /// dontIncludeCharacteristic holds characteristic ids to leave out, not material ids.
        /// </summary>
        public List<int> GetOwnedMaterialsByFamilyId(int familyWodId, List<int> dontIncludeCharacteristic)
        {
            return GetOwnedMaterialsFromList(GetMaterialsByFamilyId(familyWodId, dontIncludeCharacteristic));
        }

        /// <summary>
        /// Sums owned amounts per quality across the family for fusion. Higher-quality copies of
        /// the target's own characteristic are skipped, and one unit of the target itself is held
        /// back.
        /// </summary>
        public Dictionary<int, long> GetOwnedMaterialsAmountQualityByFamilyIdForFusion(int familyWodId, CraftingMaterialQualityWod materialToUpgrade)
        {
            Dictionary<int, long> ownedMaterialsOfQuality = new Dictionary<int, long>();
            List<int> ownedMaterials = GetOwnedMaterialsFromList(GetMaterialsByFamilyId(familyWodId, null));
            for (int i = 0; i < ownedMaterials.Count; i++)
            {
                CraftingMaterialQualityWod materialWod = GetMaterialById(ownedMaterials[i]);

                // With target X at quality 2, X at quality 3 is skipped. Other characteristics in
                // the family count at every quality.
                if (materialWod.CharacteristicWodId == materialToUpgrade.CharacteristicWodId && materialWod.Quality > materialToUpgrade.Quality)
                    continue;

                if (!ownedMaterialsOfQuality.ContainsKey(materialWod.Quality))
                    ownedMaterialsOfQuality.Add(materialWod.Quality, 0);
                ownedMaterialsOfQuality[materialWod.Quality] += GetOwnedMaterialAmountById(materialWod.Id);
                // If X q2 is owned 3 times and Y q2 is owned 4 times, quality 2 totals 3+4-1 = 6.
                // One X is the item being upgraded.
                ownedMaterialsOfQuality[materialWod.Quality] -= materialWod.Id == materialToUpgrade.Id ? 1 : 0;
            }

            return ownedMaterialsOfQuality;
        }

        public Dictionary<int, long> GetOwnedMaterialsAmountQualityByFamilyId(int familyWodId)
        {
            Dictionary<int, long> ownedMaterialsOfQuality = new Dictionary<int, long>();
            List<int> ownedMaterials = GetOwnedMaterialsFromList(GetMaterialsByFamilyId(familyWodId, null));
            for (int i = 0; i < ownedMaterials.Count; i++)
            {
                CraftingMaterialQualityWod materialWod = GetMaterialById(ownedMaterials[i]);
                if (!ownedMaterialsOfQuality.ContainsKey(materialWod.Quality))
                    ownedMaterialsOfQuality.Add(materialWod.Quality, 0);
                ownedMaterialsOfQuality[materialWod.Quality] += GetOwnedMaterialAmountById(materialWod.Id);
            }

            return ownedMaterialsOfQuality;
        }

        public List<int> GetOwnedMaterialsByCharacteristicId(int characteristicId)
        {
            return GetOwnedMaterialsFromList(GetMaterialsByCharacteristicId(characteristicId));
        }

        public long GetOwnedMaterialAmountById(int materialId)
        {
            if (_playerOwnedMaterials.ContainsKey(materialId))
            {
                return _playerOwnedMaterials[materialId];
            }
            return 0;
        }

        public List<int> GetMaterialsByCharacteristicId(int characteristicId)
        {
            List<int> materialWodList;
            _materialsByCharacteristicId.TryGetValue(characteristicId, out materialWodList);
            return materialWodList;
        }

        /// <summary>
        /// Flattens the family's characteristics, in metadata order, into their material ids, each
        /// highest quality first. Returns an empty list for an unknown family, never null.
        /// </summary>
        private List<int> GetMaterialsByFamilyId(int familyWodId, List<int> dontIncludeCharacteristic)
        {
            List<int> availableMaterialsId = new List<int>();
            List<int> materialWodList;
            _materialsCharacteristicByFamilyId.TryGetValue(familyWodId, out materialWodList);

            if (materialWodList != null)
            {

                for (int i = 0; i < materialWodList.Count; i++)
                {
                    // The exclusion test compares characteristic ids, since the family map holds
                    // characteristic ids.
                    bool dontInclude = dontIncludeCharacteristic != null && dontIncludeCharacteristic.Contains(materialWodList[i]);
                    if (!dontInclude)
                    {
                        List<int> characteristicMaterials = GetMaterialsByCharacteristicId(materialWodList[i]);
                        if (characteristicMaterials != null)
                            availableMaterialsId.AddRange(characteristicMaterials);
                    }
                }
            }
            return availableMaterialsId;
        }

        public string GetMaterialFamilyNameId(int familyId)
        {
            ItemWod family;
            _materialFamilies.TryGetValue(familyId, out family);
            return GetAffixNameId(family);
        }

        /// <summary>
        /// Goes from material to characteristic to family. The material and its characteristic must
        /// both exist.
        /// </summary>
        public int GetMaterialFamilyIdByMaterial(int materialId)
        {
            CraftingMaterialQualityWod materialQualityWod = GetMaterialById(materialId);
            CraftingMaterialCharacteristicWod materialCharacteristicWod = GetMaterialCharacteristicById(materialQualityWod.CharacteristicWodId);
            return materialCharacteristicWod.FamilyWodId; 
        }

        public double GetFusionMaterialSameFamilyCoef()
        {
            return Systems.Get<StatsSystem>().GetStatValueById(this._craftingMaterialDifferentTypeSameFamilyFusionValueCoef.Id);
        }

        /// <summary>
        /// A material counts as outdated once the crafting level passes its characteristic's
        /// maximum usage level. At level 11 with MaxLevel 10, the result is true.
        /// </summary>
        public bool IsMaterialDeprecated(int materialQualityId)
        {
            CraftingMaterialQualityWod material = GetMaterialById(materialQualityId);
            CraftingMaterialCharacteristicWod materialCharacteristic = GetMaterialCharacteristicById(material.CharacteristicWodId);
            return CurrentBlueprintLevel > materialCharacteristic.LevelUsage.MaxLevel;
        }

        /// <summary>
        /// FusionValue times the global coefficient, and times the same-family coefficient only
        /// when the two characteristics differ but share a family. 10 × 1.0 × 0.5 gives 5. The same
        /// characteristic, or a different family, skips the extra factor.
        /// </summary>
        public double GetMaterialFusionValueForMaterial(CraftingMaterialQualityWod materialToUpgrade, CraftingMaterialQualityWod usedMaterial)
        {
            double targetMaterialFusionValue = usedMaterial.FusionValue;
            double globalMaterialFusionValue = Systems.Get<StatsSystem>().GetStatValueById(this._craftingMaterialFusionValueCoef.Id);

            double actualMaterialFusionValue = targetMaterialFusionValue * globalMaterialFusionValue;

            if (materialToUpgrade.CharacteristicWodId != usedMaterial.CharacteristicWodId)
            {
                CraftingMaterialCharacteristicWod fromMaterialCharacteristic = GetMaterialCharacteristicById(materialToUpgrade.CharacteristicWodId);
                CraftingMaterialCharacteristicWod toMaterialCharacteristic = GetMaterialCharacteristicById(usedMaterial.CharacteristicWodId);

                if (fromMaterialCharacteristic.FamilyWodId == toMaterialCharacteristic.FamilyWodId)
                {
                    actualMaterialFusionValue = actualMaterialFusionValue * GetFusionMaterialSameFamilyCoef();
                }
            }

            return actualMaterialFusionValue;
        }

        /// <summary>
        /// Finds the material of the same characteristic exactly one quality higher and returns its
        /// FusionCosts. Returns 0 when there is none, as at the top quality.
        /// </summary>
        public int GetFusionCostForNextQuality(CraftingMaterialQualityWod selectedMaterial)
        {
            int fusionCost = 0;
            List<int> materialsByCharacteristicId = GetMaterialsByCharacteristicId(selectedMaterial.CharacteristicWodId);
            for (int i = 0; i < materialsByCharacteristicId.Count; i++)
            {
                if (materialsByCharacteristicId[i] != selectedMaterial.Id)
                {
                    CraftingMaterialQualityWod material = GetMaterialById(materialsByCharacteristicId[i]);
                    if (material.Quality == selectedMaterial.Quality + 1)
                    {
                        fusionCost = material.FusionCosts;
                        break;
                    }
                }
            }
            return fusionCost;
        }

        /// <summary>
        /// Returns the name affix key for the item, or "Unknown" for null. Callers that need
        /// display text pass it through LocalizationSystem themselves.
        /// </summary>
        private string GetAffixNameId(ItemWod itemWod)
        {
            if (itemWod == null)
            {
                return "Unknown";
            }

            return Systems.Get<IAffixesHolder>().Affixes.Name.Format(itemWod.Name);
        }

        /// <summary>
        /// Name and key pair filled by PrintStats for each crafting stat.
        /// </summary>
        [System.Serializable]
        public class TempStatLoca
        {
            public string Name;
            public string CustomKey;
        }

        
        //
        // DEBUG TOOLS
        //

        [System.Diagnostics.Conditional("UNITY_EDITOR"),
        System.Diagnostics.Conditional("DEVELOPMENT_BUILD"),
        System.Diagnostics.Conditional("DEBUG"),
        System.Diagnostics.Conditional("FORCE_DEBUG_TOOLS")]
        private void AddCheats()
        {
            //
            // Add materials to inventory    
            //
            CommandHandlers.RegisterCommandHandler<int, int>(AddMaterialToInventory, "AddMaterialToInventory", "insert materialWodId and then the amount");
            // AddCheats has Conditional attributes, so any call to it is left out at compile time
            // unless one of the listed symbols is defined. Each handler only sends an
            // InventoryCheatEvent.
            CommandHandlers.RegisterCommandHandler<int, int>(RemoveMaterialFromInventory, "RemoveMaterialFromInventory", "insert materialWodId and then the amount");
            CommandHandlers.RegisterCommandHandler(ClearMaterialInventory, "ClearMaterialInventory");
            CommandHandlers.RegisterCommandHandler<int, int>(AddGearToInventory, "AddGearToInventory", "insert equipment level id and quality (1-6)");
            CommandHandlers.RegisterCommandHandler(ClearGearInventory, "ClearGearInventory");
            CommandHandlers.RegisterCommandHandler(AddEverythingToMaterialInventory, "AddEverythingToMaterialInventory");
            CommandHandlers.RegisterCommandHandler(AddAllCraftingConsumableCrates, "AddAllCraftingConsumableCrates");
            CommandHandlers.RegisterCommandHandler(PrintStats, "PrintStats");
        }

        /// <summary>
        /// Walks every crafting stat in metadata and pairs its modifier name affix with a custom
        /// key.
        /// </summary>
        private static void PrintStats()
        {
            CraftingSystem craftingSystem = Systems.Get<CraftingSystem>();
            MillenniumStatsSystem statsSystem = Systems.Get<MillenniumStatsSystem>();

            List<TempStatLoca> locas = new List<TempStatLoca>();

            Affixes affixes = Systems.Get<IAffixesHolder>().Affixes;

            for (int i = 0; i < craftingSystem._craftingMetadata.CraftingEquipmentStats.Length; ++i)
            {
                CraftingEquipmentStatWod stat = craftingSystem._craftingMetadata.CraftingEquipmentStats[i];

                StatModifierWod modifier = statsSystem.GetStatModifier(stat.Id);

                // An empty or null custom key is kept as it is. Any other key is lowercased and
                // wrapped in the name affix.
                string key = String.IsNullOrEmpty(modifier.CustomLocalizationKey) ?
                    modifier.CustomLocalizationKey : 
                    affixes.Name.Format(modifier.CustomLocalizationKey.ToLower());

                locas.Add(new TempStatLoca
                {
                    Name = affixes.Name.Format(modifier.Name),
                    CustomKey = key
                });

            }
        }

        /// <summary>
        /// Builds one unit of each consumable returned for the fixed store category arguments. It
        /// sends them as one consumables cheat event and does nothing if the system is missing.
        /// </summary>
        private static void AddAllCraftingConsumableCrates()
        {
            List<Quantity> items = new List<Quantity>();

            ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
            if (consumablesSystem != null)
            {
                Dictionary<int, List<ConsumableWod>> itemsByCategory = consumablesSystem.GetStoreConsumablesPerCategory(370005, -1);
                foreach (var itemList in itemsByCategory.Values)
                {
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        ConsumableWod item = itemList[i];
                        items.Add(new Quantity()
                        {
                            WodId = item.Id,
                            Amount = 1
                        });
                    }
                }

                EventsManager.SendEvent<InventoryCheatEvent>(new InventoryCheatEvent().Set(items, true, InventoryType.Consumables, false, null));
            }
        }

        /// <summary>
        /// The add, remove and clear commands differ only in the flags passed to
        /// InventoryCheatEvent.Set.
        /// </summary>
        private static void AddMaterialToInventory(int id, int amount)
        {
            List<Quantity> addedMaterials = new List<Quantity>()
            {
                new Quantity()
                {
                    WodId = id,
                    Amount = amount
                }
            };
            EventsManager.SendEvent<InventoryCheatEvent>(new InventoryCheatEvent().Set(addedMaterials, true, InventoryType.Materials, false, null));
        }

        private static void RemoveMaterialFromInventory(int id, int amount)
        {
            List<Quantity> removedMaterials = new List<Quantity>()
            {
                new Quantity()
                {
                    WodId = id,
                    Amount = amount
                }
            };
            EventsManager.SendEvent<InventoryCheatEvent>(new InventoryCheatEvent().Set(removedMaterials, false, InventoryType.Materials, false, null));
        }

        /// <summary>
        /// Sends the material cheat event with the clear flag set. The single list entry holds zero
        /// values.
        /// </summary>
        private static void ClearMaterialInventory()
        {
            List<Quantity> removedMaterials = new List<Quantity>()
            {
                new Quantity()
                {
                    WodId = 0,
                    Amount = 0
                }
            };
            EventsManager.SendEvent<InventoryCheatEvent>(new InventoryCheatEvent().Set(removedMaterials, true, InventoryType.Materials, true, null));
        }

        /// <summary>
        /// Sends equipment specs, not Equipment objects, so the resulting items come back through
        /// the normal server events.
        /// </summary>
        private static void AddGearToInventory(int id, int quality)
        {
            List<EquipmentSpec> addedEquipment = new List<EquipmentSpec>()
            {
                new EquipmentSpec()
                {
                    LevelWodId = id,
                    Quality = quality
                }
            };
            EventsManager.SendEvent<InventoryCheatEvent>(new InventoryCheatEvent().Set(null, true, InventoryType.Equipment, false, addedEquipment));
        }

        private static void ClearGearInventory()
        {
            EventsManager.SendEvent<InventoryCheatEvent>(new InventoryCheatEvent().Set(null, true, InventoryType.Equipment, true, null));
        }

        /// <summary>
        /// Queues one unit of every material quality listed in metadata, as a single cheat event.
        /// </summary>
        private static void AddEverythingToMaterialInventory()
        {
            List<Quantity> items = new List<Quantity>();

            CraftingSystem craftingSystem = Systems.Get<CraftingSystem>();
            if (craftingSystem != null)
            {
                for (int i = 0; i < craftingSystem._craftingMetadata.CraftingMaterialQualities.Length; ++i)
                {
                    CraftingMaterialQualityWod qualityMaterialWod = craftingSystem._craftingMetadata.CraftingMaterialQualities[i];
                    items.Add(new Quantity()
                    {
                        WodId = qualityMaterialWod.Id,
                        Amount = 1
                    });
                }

                EventsManager.SendEvent<InventoryCheatEvent>(new InventoryCheatEvent().Set(items, true, InventoryType.Materials, false, null));
            }
        }

        /// <summary>
        /// Get the total count of the crates the user has by a crate type.
        /// </summary>
        public long GetPlayerOwnedCratesAmount(ConsumableType crateType)
        {
            // Sums the inventory counts of every consumable of the given type. Each count is read
            // with 0 as its second argument.
            long amount = 0;

            List<ConsumableWod> cratesList = Systems.Get<ConsumablesSystem>().GetConsumableListOfType(crateType);
            InventorySystem inventorySystem = Systems.Get<InventorySystem>();
            for (int i = 0; i < cratesList.Count; ++i)
            {
                amount += inventorySystem.GetConsumableCountById(cratesList[i].Id, 0);
            }

            return amount;
        }

        /// <summary>
        /// Builds and sorts the full slot list only to return its length.
        /// </summary>
        public long GetPlayerEquipmentAmountBySlotId(int equipmentSlotId)
        {
            return GetPlayerOwnedEquipmentBySlotSortedByMight(equipmentSlotId).Count;
        }

        /// <summary>
        /// Visits every owned material and adds its amount when its family matches. Every owned id
        /// must resolve to a material and characteristic.
        /// </summary>
        public long GetOwnedMaterialAmountByFamilyId(int familyId)
        {
            long amount = 0;

            foreach (int materialId in _playerOwnedMaterials.Keys)
            {
                CraftingMaterialQualityWod materialWod = GetMaterialById(materialId);

                if (GetMaterialCharacteristicById(materialWod.CharacteristicWodId).FamilyWodId == familyId)
                {
                    amount += _playerOwnedMaterials[materialId];
                }
            }

            return amount;
        }

        /// <summary>
        /// Opens the shared category list screen with the given title key and entries.
        /// </summary>
        private void OpenScreen(string categoryScreen, List<object> entries, List<object> mainCategories = null)
        {
            CraftingCategoryListScreenParameters parameters = new CraftingCategoryListScreenParameters()
            {
                Categories = entries,
                ListTitleId = categoryScreen,
                MainCategories = mainCategories //For multiple selection screens (inventory and inventory crates)
            };
            EventsManager.SendEvent(new OpenScreen().Set(_categoryListScreen.AssetName, parameters));
        }

        public void OpenMainEquipmentScreen()
        {
            //Two hardcoded menus for inventory and crate inventory
            CraftingCategoryParameters inventoryCategory =
                new CraftingCategoryParameters().Set(CraftingCategoryType.Inventory, "CRAFTING", _inventoryLocKey.Key, OnOpenEquipmentInventoryScreen);
            CraftingCategoryParameters crateInventoryCategory =
                new CraftingCategoryParameters().Set(CraftingCategoryType.InventoryCrate, "CRAFTING", _inventoryCratesLocKey.Key, OnOpenEquipmentCratesInventoryScreen);

            //Call it as the default screen with custom hardcoded entries
            ItemWod[] equipmentSlots = GetEquipmentSlotList();
            // One entry per equipment slot, in metadata order. The slot id becomes both CategoryId
            // and the argument to the selection callback.
            List<object> entries = new List<object>();
            for (int i = 0; i < equipmentSlots.Length; i++)
            {
                int equipmentSlotId = equipmentSlots[i].Id;

                CraftingCategoryParameters category = new CraftingCategoryParameters()
                {
                    QueueTaskType = "CRAFTING",
                    CategoryNameId = GetEquipmentSlotNameById(equipmentSlotId),
                    OnEntrySelected = OnOpenInventoryCategoryScreen,
                    CategoryId = equipmentSlotId,
                    Category = CraftingCategoryType.InventorySlot
                };
                entries.Add(category);
            }

            OpenScreen(_inventoryLocKey.Key, entries, new List<object>() { inventoryCategory, crateInventoryCategory });
        }

        /// <summary>
        /// Preselects the strongest equipped piece in the slot, or -1 when none is equipped.
        /// </summary>
        private void OnOpenInventoryCategoryScreen(int equipmentSlotId)
        {
            long equippedId = GetPlayerEquippedEquipmentIdBySlot(equipmentSlotId);
            CraftingEquipmentListScreenParameters parameters = new CraftingEquipmentListScreenParameters()
            {
                SelectedSlotWodId = equipmentSlotId,
                SelectedItemId = equippedId
            };
            EventsManager.SendEvent(new OpenScreen().Set(_equipmentInventoryListScreen.AssetName, parameters));
        }

        /// <summary>
        /// The slot argument only fits the callback signature and is not used in opening the
        /// screen.
        /// </summary>
        private void OnOpenEquipmentInventoryScreen(int slotId)
        {
            EventsManager.SendEvent(new OpenScreen().Set(_equipmentInventoryScreen.AssetName));
        }

        private void OnOpenEquipmentCratesInventoryScreen(int slotId)
        {
            EventsManager.SendEvent(new OpenScreen().Set(_equipmentCratesScreen.AssetName));
        }
    }
}
