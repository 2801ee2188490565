/*
 * Extends the shared building system with this game's rules for slot locking, build availability,
 * costs, instant-buy prices and task notifications. Server slot and premium-slot events update a
 * shared set of locked slot ids and then broadcast it in a reused SlotsUpdatedEvent. The locked
 * set also gates the buildings offered for a slot. Slot groups and premium slots are read from
 * balancing data in InitBuildingsSlots, so handlers and queries that walk those arrays depend on
 * it having run first. Server task additions and removals go to the task system with a lazily
 * built notification builder and notification-id provider.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Millenium.Balancing;
using ElroRia.Millennium.Buffs;
using ElroRia.Moonshots.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Millennium.Stats;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Buildings;
using ElroRia.Millenium.RequirementSystem;
using PELSALIA.Millennium.Tasks;

namespace ElroRia.Millenium.Buildings
{
	public sealed class MillenniumBuildingSystem : BuildingSystem<BuildingsMetadata>
	{
		/// <summary>
		/// Stat whose value multiplies each resource cost in GetBuildingCosts.
		/// </summary>
		[SerializeField] private WodIdAsset _buildingCostReductionStatId = null; 
		/// <summary>
		/// When this requirement is fulfilled, GetAvailableBuildingsForSlotId offers
		/// characteristics the player already owns, still within MaxQuantity.
		/// </summary>
		[SerializeField] private Balancing.Metadata.ActualRequirementWod _requirementToBuildBuildingsOfTheSameType = null; 

		/// <summary>
		/// Display rank used by CostsSorting, where lower values sort first and ids missing from
		/// this table sort after all listed ones.
		/// </summary>
		public static Dictionary<int, int> ResourceOrder = new Dictionary<int, int>()
		{
			{ 1011003, 4 },
			{ 1011004, 2 },
			{ 1011005, 1 },
			{ 1011006, 3 },
			{ 100202, 5 },
			{ 340031, 6 },
		};

		public BuildingSystemHelper Helper { get; set; }
		
		/// <summary>
		/// Slot ids currently locked, shared by both server slot handlers, InitBuildingsSlots and
		/// every availability query.
		/// </summary>
		private readonly HashSet<int> _slotsLocked = new HashSet<int>();
		/// <summary>
		/// Reused for each broadcast: Set refills it with the locked set and startup flag before
		/// sending.
		/// </summary>
		private SlotsUpdatedEvent _slotsUpdatedEvent = new SlotsUpdatedEvent();
		private MainBaseSlotGroup[] _slotGroups;
		private MainBasePremiumSlot[] _premiumSlots;
		/// <summary>
		/// Number of ServerSlotsUpdatedEvent calls since start or since the last lost connection.
		/// Zero marks the first one as game startup.
		/// </summary>
		[SerializeField, ReadOnly] private int _serverSlotsUpdatedCount;
		/// <summary>
		/// Same counter for premium slot updates, also reset to zero when the connection is lost.
		/// </summary>
		[SerializeField, ReadOnly] private int _serverPremiumSlotsUpdatedCount;

		/// <summary>
		/// Created on first access and cached. A building task at level 1 or lower maps to the
		/// construction notification id. Any other task, including one that is not a BuildingTask,
		/// maps to the upgrade id.
		/// </summary>
		private Func<ITask, int> CompletedTaskNotificationIdProvider
		{
			get
			{
				if (_completedTaskNotificationIdProvider == null)
				{
					_completedTaskNotificationIdProvider = task =>
					{
						BuildingTask buildingTask = task as BuildingTask;
						return buildingTask != null && buildingTask.Building.Level <= 1 ? Helper.NotificationBuildingConstruction.Id : Helper.NotificationBuildingUpgrade.Id;
					};
				}
				return _completedTaskNotificationIdProvider;
			}
		}
		private Func<ITask, int> _completedTaskNotificationIdProvider;
		private ITaskTerminationNotificationBuilder _taskTerminationNotificationBuilder;

		/// <summary>
		/// Created on first access and shared by task removal and task update handling.
		/// </summary>
		public ITaskTerminationNotificationBuilder TaskTerminationNotificationBuilder
		{
			get
			{
				if (_taskTerminationNotificationBuilder == null)
				{
					_taskTerminationNotificationBuilder = new BuildingTaskTerminationNotificationBuilder(this);
				}
				return _taskTerminationNotificationBuilder;
			}
		}

		protected override string SystemTaskType { get { return "BUILDING"; } }

		public override void AwakeSystem ()
		{
			base.AwakeSystem ();

			// Subscriptions made here are dropped in OnDestroy by RemoveAll.
			Listeners()
				.Add<ServerSlotsUpdatedEvent>(OnServerSlotsUpdatedEvent)
				.Add<ServerPremiumSlotsUpdatedEvent>(OnServerPremiumSlotsUpdatedEvent)
				.Add<ConnectionLostEvent>(OnConnectionLostEvent);

			AddCheats();
		}

		void OnDestroy()
		{
			Listeners().RemoveAll();
		}
		
		private void OnConnectionLostEvent(ConnectionLostEvent eventData)
		{
			// Reset how many times we've received the updates
			_serverSlotsUpdatedCount = 0;
			_serverPremiumSlotsUpdatedCount = 0;
			// Re-initialize everything
			InitBuildingsSlots();
		}

		/// <summary>
		/// In list mode, every premium slot is locked first and then only the listed ids are
		/// unlocked, so the list replaces the previous premium state. Otherwise a single id is
		/// unlocked and all other locks stay as they are. The post-increment gives true only on the
		/// first call, and a broadcast is sent every time.
		/// </summary>
		private void OnServerPremiumSlotsUpdatedEvent(ServerPremiumSlotsUpdatedEvent eventData)
		{
			if (eventData.ShouldUseList)
			{
				// Lock all premium slots by default
				for (int i = 0; i < _premiumSlots.Length; i++)
				{
					_slotsLocked.Add(_premiumSlots[i].TargetSlotWodId);
				}
				// Unlock premium slots supplied from server
				for (int i = 0; i < eventData.UnlockedPremiumSlotWodIds.Count; i++)
				{
					_slotsLocked.Remove(eventData.UnlockedPremiumSlotWodIds[i]);
				}
			}
			else
			{
				_slotsLocked.Remove(eventData.UnlockedPremiumSlotWodId);
			}

			bool isGameStartUp = _serverPremiumSlotsUpdatedCount ++ == 0;
			OnSlotsUpdated(isGameStartUp);
		}
		
		private void OnServerSlotsUpdatedEvent(ServerSlotsUpdatedEvent eventData)
		{
			// A null group list leaves the locked set unchanged, but it still advances the counter
			// below.
			if (eventData.SlotsGroupsData != null)
			{
				bool isGameStartUp = _serverSlotsUpdatedCount == 0;
				
				for (int i = 0; i < _slotGroups.Length; i++)
				{
					MainBaseSlotGroup slotGroup = _slotGroups[i];
					for (int j = 0; j < slotGroup.Slots.Length; j++)
					{
						// Each group's slots are cleared from the locked set before the server
						// list is applied, so the outcome depends only on this event.
						_slotsLocked.Remove(slotGroup.Slots[j].TargetWodId);
					}

					bool isUnlocked = false;
					for (int j = 0; j < eventData.SlotsGroupsData.Count; j++)
					{
						int unlockedGroupId = eventData.SlotsGroupsData[j];
						// Slots of groups whose id appears in the server list are added to the
						// locked set. Groups that are absent count as unlocked and raise
						// SlotGroupUnlockedEvent.
						if (slotGroup.Id == unlockedGroupId)
						{
							isUnlocked = true;
							for (int k = 0; k < slotGroup.Slots.Length; k++)
							{
								_slotsLocked.Add(slotGroup.Slots[k].TargetWodId);
							}
						}
					}

					if (!isUnlocked)
					{
						EventsManager.SendEvent(new SlotGroupUnlockedEvent().Set(slotGroup.Id, isGameStartUp));
					}
				}

				// On the first update no SlotsUpdatedEvent is sent from here. The startup
				// broadcast comes from the premium handler instead.
				if (!isGameStartUp)
				{
					OnSlotsUpdated(false);
				}
			}
			
			_serverSlotsUpdatedCount++;
		}

		private void OnSlotsUpdated(bool isGameStartUp)
		{
			EventsManager.SendEvent(_slotsUpdatedEvent.Set(_slotsLocked, isGameStartUp));
		}

		protected override void OnServerTasksRemoved(IList<long> removedTaskIds, ServerBuildingsUpdatedEvent.TaskTerminationReason removalReason)
		{
			TaskTerminationReason reason;
			// Only Completed and Cancelled map to a termination reason. Any other value throws
			// before any task is removed.
			switch (removalReason)
			{
				case ServerBuildingsUpdatedEvent.TaskTerminationReason.Completed:
					reason = TaskTerminationReason.TaskCompleted;
					break;
				case ServerBuildingsUpdatedEvent.TaskTerminationReason.Cancelled:
					reason = TaskTerminationReason.TaskCancelled;
					break;
				default:
					throw new ArgumentOutOfRangeException("removalReason", removalReason, null);
			}
            var taskSystem = Systems.Get<ITaskSystem>();
            TaskUtilities.RemoveTasks(removedTaskIds, reason, taskSystem,
				"BUILDING", LocalNotificationType.BUILDING, TaskTerminationNotificationBuilder, CompletedTaskNotificationIdProvider);
		}

		protected override void InitBalanceData()
		{
			base.InitBalanceData();
			InitBuildingsSlots();
			// A building level's production type is the resource its abilities produce or store.
			foreach (BuildingWod buildingWod in Config.BuildingLevels)
				buildingWod.ProductionType = Systems.Get<MillenniumStatsSystem>().GetProductionType(GetProductionModel(buildingWod.Id)?.Resource);
		}

		private void InitBuildingsSlots()
		{
			// The group and premium arrays are stored here, and IsSlotLocked, IsPremiumSlot,
			// GetLockedSlotRequirements and both server handlers read them.
			_slotGroups = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig.MainBaseSlotsGroups;
			_premiumSlots = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig.MainBasePremiumSlots;

			BuildingsSlots.Clear();

			for (int i = 0; i < BalanceData.BuildingSlots.Length; ++i)
			{
				IBuildingSlotWod buildingSlot = BalanceData.BuildingSlots[i];

				// Each slot starts with a BuildingId of -1, which
				// HasAnyConstructedBuildingOfCharacteristic skips because it only accepts ids
				// above zero.
				BuildingsSlots[buildingSlot.Id] =
					new Building
					{
						BuildingId = -1,
						SlotId = buildingSlot.Id
					};
			}

			// Premium slots begin locked until a premium update unlocks them. The set is not
			// cleared here, so existing entries stay in it.
			for (int i = 0; i < _premiumSlots.Length; i++)
			{
				_slotsLocked.Add(_premiumSlots[i].TargetSlotWodId);
			}
		}


		private void AddCheats()
		{
			// The name table is built once scenes have loaded, using localized names reduced by
			// GetSimplifiedName and matched without regard to case. If two buildings simplify to
			// the same name, the later characteristic wins.
			Listeners()
				.Add<ScenesLoadedEvent>(_ =>
				{
					var localizationSystem = Systems.Get<LocalizationSystem>();
					_cheatBuildings = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
					for (int i = 0; i < BalanceData.BuildingCharacteristics.Length; ++i)
					{
						IBuildingCharacteristicWod characteristicsWod = BalanceData.BuildingCharacteristics[i];
						string buildingName = CheatsHelper.GetSimplifiedName(localizationSystem.Text(characteristicsWod.Names));
						_cheatBuildings[buildingName] = characteristicsWod.Id;
					}
					CheatsHelper.AddNameListCheat<int>("UpgradeBuilding", "Upgrade a building to a specific level", CheatBuildingToLevel, _cheatBuildings);
				});
		}
        static Dictionary<string, int> _cheatBuildings;

        /// <summary>
        /// Level is 1-based. Level 3 picks list[2] and needs at least three level ids. A zero id or
        /// a level of 0 or below sends nothing.
        /// </summary>
        static void CheatBuildingToLevel(int level, params object[] args)
		{
			int buildingId = CheatsHelper.GetId(_cheatBuildings, args);
			if (buildingId != 0 && level > 0)
			{
                var list = Systems.Get<ElroRia.Moonshots.Shared.BuildingSystem>().GetBuildingLevelIdsFromCharacteristic(buildingId);
                if (list != null && list.Count > level - 1)
                {
                    EventsManager.SendEvent(
                        new ElroRia.Moonshots.Shared.BuildingUpgradeCheatEvent().Set(Systems.Get<PELSALIA.Millennium.AccountSystem>().BaseId, list[level - 1]));
				}
			}
		}

		/// <summary>
		/// Returns an empty list when the slot is locked or data is missing. Otherwise the result
		/// holds level-0 building ids of characteristics that fit the slot type, sorted by
		/// requirements and name.
		/// </summary>
		public override List<int> GetAvailableBuildingsForSlotId(int buildingSlotId)
		{
			List<int> sortedBuildingIds = new List<int>(0);
		
			if (BuildingsSlots != null && Config != null && !IsSlotLocked(buildingSlotId))
			{
                var slotType = BuildingSlotIdToSlotType[buildingSlotId];
                List<int> availableBuildings = new List<int>();
				
				List<int> possibleBuildings = BuildingCharactersticIdToSlotTypes[slotType];
				for (int i = 0; i < possibleBuildings.Count; ++i)
				{
					int id = possibleBuildings[i];
					IBuildingCharacteristicWod characteristic = GetCharacteristicWod_System(id);
					int buildingId = BuildingCharactersticIdToBuildingLevel0Id[id];
                    bool premiumPlayer = Systems.Get<MillenniumRequirementsSystem>().GetFulfilled(_requirementToBuildBuildingsOfTheSameType);
					// Without the same-type requirement, only characteristics the player has none
					// of pass. With it, every characteristic passes and MaxQuantity alone limits
					// the count.
					bool firstBuildingOfType = premiumPlayer || !HasBuildingOfCharacteristic(id);
					if (firstBuildingOfType)
					{
						// A MaxQuantity of -1 means no limit. Otherwise the owned count must stay
						// below it, so with a maximum of 2 and one owned, the building is still
						// offered.
						if (characteristic.MaxQuantity == -1)
						{
							availableBuildings.Add(buildingId);
							continue;
						}

						if (GetPlayerBuildingsCountByCharacteristicId(id) < characteristic.MaxQuantity)
						{
							availableBuildings.Add(buildingId);
							continue;
						}
					}
				}
				
				SortBuildingsByRequirementsAndName(ref sortedBuildingIds, availableBuildings);
				return sortedBuildingIds;
			}

			return sortedBuildingIds;
		}

		public List<int> GetBuildingsUnlockedAtMiningRigLevelUp(int miningRigLevel)
		{
			List<int> buildingsUnlocked = new List<int>();
			// The mining rig level wod for the given level is the requirement target that counts
			// as unlocking a building.
			int buildingWodId = GetBuildingLevelWodId(Helper.MiningRigCharacteristicId.Id, miningRigLevel);
			for (int i = 0; i < BalanceData.BuildingCharacteristics.Length; i++)
			{
				IBuildingCharacteristicWod characteristicWod = BalanceData.BuildingCharacteristics[i];
				int buildingId = BuildingCharactersticIdToBuildingLevel0Id[characteristicWod.Id];
				IBuildingWod level0 = GetBuildingWod(buildingId);
				// Only level-0 requirements are checked, and a building is added once for each of
				// its requirements that targets that rig level.
				for (int j = 0; j < level0.Requirements.Count; j++)
				{
					IActualRequirementWod requirementWod = level0.Requirements[j];
					if (requirementWod.TargetId == buildingWodId)
					{
						buildingsUnlocked.Add(buildingId);
					}
				}
			}
			return buildingsUnlocked;
		}

		public override bool CanDeconstructBuilding(int buildingSlotId)
		{
			var slotType = BuildingSlotIdToSlotType[buildingSlotId];
			// Slots of this type can never be deconstructed. All other slot types can.
			if ("Building11Slot" == slotType)
			{
				return false;
			}
			return true;
		}

		public override List<IQuantityItemWod> GetBuildingRewards(int buildingId)
		{
			var buildingWod = GetBuildingWod(buildingId);
			// An unknown id yields a new empty list. A known id returns the wod's own Rewards list
			// rather than a copy.
			return buildingWod == null ? new List<IQuantityItemWod>() : buildingWod.Rewards;
		}
		
		public List<IQuantityItemWod> GetIncrementalAbilities(int prevBuildingId, int buildingId)
		{
			return Systems.Get<MillenniumStatsSystem>().StatsHelper.GetIncrementalAbilities(GetBuildingWod(buildingId), GetBuildingWod(prevBuildingId));
		}

		public override List<IQuantityItemWod> GetBuildingCosts(int buildingId)
		{
			var buildingWod = GetBuildingWod(buildingId);
			var costs = buildingWod == null ? new List<IQuantityItemWod>() : buildingWod.Costs;
			// The stat value is used directly as a multiplier: a cost of 1000 with a value of 0.8
			// becomes 800.
			double percent = Systems.Get<StatsSystem>().GetStatValueById(_buildingCostReductionStatId.Id);
			if (buildingWod != null)
			{
				// Scaled copies are made so the wod's own Costs list stays unmodified.
				costs = new List<IQuantityItemWod>();
				for (int i = 0; i < buildingWod.Costs.Count; i++)
				{
					IQuantityItemWod costWod = buildingWod.Costs[i];
					costs.Add(new Balancing.Metadata.QuantityItemWod(costWod.Id, costWod.Quantity * percent));
				}
				var millennium = buildingWod as BuildingWod;
				if (millennium != null)
				{
					// Consumable costs are appended at full quantity, without the reduction stat
					// applied.
					foreach (IQuantityItemWod costWod in millennium.ConsumableCosts)
					{
						costs.Add(new Balancing.Metadata.QuantityItemWod(costWod.Id, costWod.Quantity));
					}
				}

			}
			// List.Sort is not stable, so costs of equal rank, including all unranked ids, may
			// come out in any order.
			costs.Sort(CostsSorting);
			return costs;
		}

		/// <summary>
		/// Subtracting the ranks cannot overflow, because ranks are small positive values or
		/// int.MaxValue. Two unranked ids compare equal, and rank 4 against an unranked id gives a
		/// negative result, so the ranked id comes first.
		/// </summary>
		private int CostsSorting(IQuantityItemWod x, IQuantityItemWod y)
		{
			
			int xOrder;
			int yOrder;
			if (!ResourceOrder.TryGetValue(x.Id, out xOrder))
			{
				xOrder = int.MaxValue;
			}
			if (!ResourceOrder.TryGetValue(y.Id, out yOrder))
			{
				yOrder = int.MaxValue;
			}
			return xOrder - yOrder;
		}
	
		/// <summary>
		/// Adds the cost of every unfulfilled resource to the cost of skipping the construction
		/// time left after the free skip. An unknown building gives 0.
		/// </summary>
		public override double GetInstantPrice(int buildingId)
		{
			double price = 0;

			if (GetBuildingWod(buildingId) != null)
			{
				var consumableSuggester = Systems.Get<ConsumablesSystem>().ConsumableSuggester;
				List<IQuantityItemWod> buildingCostsList = GetBuildingCosts(buildingId);

				// Price for ingredients
				for (int i = 0; i < buildingCostsList.Count; i++)
				{
					IQuantityItemWod itemCost = buildingCostsList[i];

					// Nothing if is already fullfiled
					if (Systems.Get<RequirementsSystem>().GetFulfilled(itemCost))
						continue;

					// Uses the cheapest suggested pack for the whole integer quantity. If no pack
					// is suggested, it falls back to the per-unit consumable cost times the
					// quantity.
					var bestPack = consumableSuggester.GetBestResourcePackOption(itemCost.Id, itemCost.IntegerQuantity);

					if (bestPack != null)
					{
						price += bestPack.TotalCost;
					}
					else
					{
						// Resource cost
						price += Systems.Get<ConsumablesSystem>().GetCost(itemCost.Id) * itemCost.IntegerQuantity;
					}
				}
				
				// Timeskips
				var timeSkipMappings = Systems.Get<ConsumablesSystem>().ConsumablesMetadata.TimeSkipInstantBuyMappings;
				if (timeSkipMappings.Length > 0)
				{
					int totalTimeInSeconds = GetConstructionTimeSeconds(buildingId);

					// Only time beyond the free skip is charged: with 600 seconds of construction
					// and 300 seconds free, 300 seconds are priced using the first time-skip
					// mapping.
					int secondsToSkip =
						totalTimeInSeconds - Systems.Get<ElroRia.Millenium.Tasks.MillenniumTaskSystem>().FreeSkipTimeInSeconds;

					if (secondsToSkip > 0)
					{
						var discountPack = consumableSuggester.GetBestTimeSkipOption(timeSkipMappings[0].Id, secondsToSkip);
						price += discountPack.TotalCost;
					}
				}
			}

			return price;
		}

		public override IActiveBuff GetActiveBuffByBuildingSlotId(int buildingSlotId)
		{
			// Goes from slot to building wod to production type, which InitBalanceData assigned,
			// and finds the matching timed buff. An empty or unknown slot gives null.
			int id = GetBuildingId(buildingSlotId);
			var buildingWod = GetBuildingWod(id);
			return buildingWod != null ? Systems.Get<MillenniumBuffsSystem>().GetActiveTimeBuffByProductionType(buildingWod.ProductionType) : null;
		}

		protected override void OnServerTasksUpdated(IList<IBuildingTask> tasksReceived, bool isListComplete)
		{
			var taskSystem = Systems.Get<ITaskSystem>();
			TaskUtilities.AddOrUpdateTasks(tasksReceived, isListComplete, taskSystem,
				"BUILDING", LocalNotificationType.BUILDING, TaskTerminationNotificationBuilder, CompletedTaskNotificationIdProvider);
		}


		/// <summary>
		/// Returns false when Helper is unset, when removing this building would go below the
		/// characteristic's minimum, or when it trains units while any UNIT task is running.
		/// </summary>
		public override bool IsBuildingDestroyable(int wodId)
		{
			if ( !Helper ) return false;

			var building = GetBuildingWod(wodId);
			if (building != null)
			{
				BuildingCharacteristicWod characteristic = Array.Find(Config.BuildingCharacteristics,
					(BuildingCharacteristicWod c) => c.Id == building.CharacteristicId);
				// A negative MinQuantity means no minimum applies. With a minimum of 1 and one
				// building owned, the count is not above the minimum, so it cannot be removed.
				if(characteristic != null && characteristic.MinQuantity >= 0)
				{
					if (GetPlayerBuildingsCountByCharacteristicId(building.CharacteristicId) <=
					    characteristic.MinQuantity)
					{
						// Can't move out the last one if the characteristic requires a minimum count
						return false;
					}
				}
			}
		
			if (IsUnitTrainingBuilding(wodId) && Systems.Get<ITaskSystem>().CountTasksForType("UNIT") > 0)
			{
				return false;
			}

			return true;
		}

		public int GetMiningRigLevel()
		{
			IBuildingWod mining = GetAnyBuildingOfCharacteristic(Helper.MiningRigCharacteristicId.Id);
			// A building that is under construction reports one level below its wod, because its
			// wod already holds the target level. Returns 0 when no mining rig exists.
			return mining != null
				? (IsBuildingUnderConstructionByBuildingId(mining.Id) ? mining.Level - 1 : mining.Level)
				: 0;
		}
		
		public bool HasAnyConstructedBuildingOfCharacteristic(int buildingCharacteristicWodId)
		{
			Dictionary<int, IBuilding>.ValueCollection buildings = BuildingsSlots.Values;
			foreach (IBuilding building in buildings)
			{
				int buildingId = building.BuildingId;
				if (buildingId > 0 && GetBuildingWod(buildingId) is IBuildingWod buildingWod && buildingWod.CharacteristicId == buildingCharacteristicWodId)
				{
					// An upgrade in progress above level 1 still counts as constructed, but a
					// level-1 building counts only once its construction has finished.
					if (buildingWod.Level > 1 || !IsBuildingUnderConstruction(building.SlotId))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		public int GetHighestLevelOfBuildingWithCharacteristic(int buildingCharacteristicWodId)
		{
			List<IBuildingWod> buildings = GetAllBuildingsOfCharacteristic(buildingCharacteristicWodId);
			int result = 0;
			for (var i = 0; i < buildings.Count; i++)
			{
				IBuildingWod buildingWod = buildings[i];
				// Uses the same rule as GetMiningRigLevel, so a characteristic with no buildings
				// yields 0.
				int level = IsBuildingUnderConstructionByBuildingId(buildingWod.Id) ? buildingWod.Level - 1 : buildingWod.Level;
				result = Math.Max(result, level);
			}
			return result;
		}
		
		public int GetCurrentMiningRigWodId()
		{
			IBuildingWod mining = GetAnyBuildingOfCharacteristic(Helper.MiningRigCharacteristicId.Id);
			// Returns 0 when the player has no mining rig.
			return mining?.Id ?? 0;
		}

		public string GetRewardIcon(int rewardId)
		{
			// Experience and might rewards get their own icons, and every other id gets the
			// default icon. The result is the asset name, not the asset itself.
			return rewardId == Helper.RewardExperienceId.Id 
				? Helper.RewardExperienceIcon.name
				: rewardId == Helper.RewardMightId.Id 
					? Helper.RewardMightIcon.name 
					: Helper.RewardDefaultIcon.name;
		}
		
		public override int GetConstructionTimeSeconds(int buildingId)
		{
			IBuildingWod building = GetBuildingWod(buildingId);
			// An unknown building passes 0 seconds through the construction time modifier.
			int constructionTime = building?.ConstructionTime ?? 0;
			return Systems.Get<MillenniumStatsSystem>().StatsHelper.GetModifiedTimeInSeconds(TimeStatModifierType.BaseConstruction, constructionTime);
		}

		public Widgets.BuildingProduction.IBuildingProductionContentModel GetProductionModel(int buildingId)
		{
			// Keeps only abilities that map to a resource model. The first of them chooses the
			// model, and the storage and production abilities are then picked by the model's
			// capacity and production modifier ids. Either ability may be null.
			Millennium.Stats.Resources.ResourceModel productionModel = null;
			MillenniumStatsSystem statsSystem = Systems.Get<MillenniumStatsSystem>();
			IBuildingWod buildingWod = GetBuildingWod(buildingId);
			if(buildingWod != null)
			{
				List<IQuantityItemWod> actualAbilities = new List<IQuantityItemWod>();

				for (int i = 0; i < buildingWod.Abilities.Count; i++)
				{
					Millennium.Stats.Resources.ResourceModel resourceModel = statsSystem.FindResourceModelByAbilityStatId(buildingWod.Abilities[i].Id);
					if (resourceModel != null)
					{
						actualAbilities.Add(buildingWod.Abilities[i]);
						productionModel = productionModel ?? resourceModel;
					}
				}

				if (productionModel != null)
				{
					var storageAbility =
						actualAbilities.Find(temp => productionModel.CapacityStatModifierIds.Contains(temp.Id));
					var resourceAbility =
						actualAbilities.Find(temp => productionModel.ProductionStatModifierIds.Contains(temp.Id));
					return new Widgets.BuildingProduction.BuildingProductionContentModel(
						productionModel, resourceAbility, storageAbility);
				}
			}
			// Returns null for an unknown building or one with no resource-linked ability, and
			// InitBalanceData then passes a null resource to GetProductionType.
			return null;
		}

		/// <summary>
		/// Compares the building's characteristic with the training-grounds characteristic from
		/// Helper. Unknown ids give false.
		/// </summary>
		public bool IsUnitTrainingBuilding(int buildingId)
		{
			IBuildingWod buildingWod = GetBuildingWod(buildingId);
			if (buildingWod != null)
			{
				IBuildingCharacteristicWod characterWod = GetCharacteristicWod_System(buildingWod.CharacteristicId);
				return characterWod.Id == Helper.TrainingGroundsCharacteristicId.Id;
			}
			return false;
		}
		
		/// <summary>
		/// Same check as IsUnitTrainingBuilding, but against the hospital characteristic.
		/// </summary>
		public bool IsUnitHospitalBuilding(int buildingId)
		{
			IBuildingWod buildingWod = GetBuildingWod(buildingId);
			if (buildingWod != null)
			{
				IBuildingCharacteristicWod characterWod = GetCharacteristicWod_System(buildingWod.CharacteristicId);
				return characterWod.Id == Helper.HospitalCharacteristicId.Id;
			}
			return false;
		}

		/// <summary>
		/// Returns the requirements of the first slot group that contains the slot, or null when
		/// the slot is in no group, which includes premium-only slots.
		/// </summary>
		public IActualRequirementWod[] GetLockedSlotRequirements(int buildingSlotId)
		{
			for (int i = 0; i < _slotGroups.Length; i++)
			{
				MainBaseSlotGroup slotGroup = _slotGroups[i];
				for (int j = 0; j < slotGroup.Slots.Length; j++)
				{
					Balancing.Metadata.TargetWod target = slotGroup.Slots[j];
					if (target.TargetWodId == buildingSlotId)
					{
						return Array.ConvertAll(slotGroup.Requirements,
							(Balancing.Metadata.ActualRequirementWod input) => (IActualRequirementWod) input);
					}
				}
			}

			return null;
		}

		public bool IsSlotLocked(int slotWodId)
		{
			return _slotsLocked.Contains(slotWodId);
		}
		
		/// <summary>
		/// Linear scan of the premium slot array loaded by InitBuildingsSlots.
		/// </summary>
		public bool IsPremiumSlot(int slotWodId)
		{
			for (int i = 0; i < _premiumSlots.Length; i++)
			{
				if (_premiumSlots[i].TargetSlotWodId == slotWodId)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the configured array itself, or null when the slot is not premium.
		/// </summary>
		public IQuantityItemWod[] GetPremiumSlotCosts(int slotWodId)
		{
			for (int i = 0; i < _premiumSlots.Length; i++)
			{
				MainBasePremiumSlot premium = _premiumSlots[i];
				if (premium.TargetSlotWodId == slotWodId)
				{
					return premium.ConsumableCosts;
				}
			}

			return null;
		}
	}
}
