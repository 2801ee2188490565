/*
 * Chooses a mercenary base in the player's region and writes its world map object id. OnStart
 * records the player's position and counts owned units per tier below the forbidden tier. Each
 * OnUpdate gathers the region's mercenary bases and removes those over the level cap, those whose
 * configured units reach the forbidden tier, and those expiring too soon. It scores the rest by a
 * win check against the owned units, remaining lifetime divided by distance, and a type
 * preference. The highest score wins, and the task fails only when filtering leaves no base.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;
using SharedVariable = BehaviorDesigner.Runtime.SharedVariable;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
    /// <summary>
    /// Task that outputs the Id of the mercenary base in the player's region with the best estimated value
    /// </summary>
    [TaskCategory("WorldMap/WorldObjects")]
    [TaskDescription("Selects the closest, lowest level merenary base that is untargeted by a player, of the given type")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}WorldMap.png")]
    public class SelectMercenaryBaseTask : Action
    {
        /// <summary>
        /// Used as the dictionary's initial capacity and to set the default forbidden tier to 3.
        /// </summary>
        private const int AMOUNT_OF_TIERS = 4;
        /// <summary>
        /// Five minutes in seconds. It is the bonus for a winnable base, the cap on remaining
        /// lifetime in the distance score, and the type score for a preferred type; a tenth of it,
        /// 30, scores a non-preferred type.
        /// </summary>
        private const int MAX_SECONDS_NOTICEABLE = 5 * 60;

        public enum BaseTypePriority
        {
            Any = 0,
            MercenaryBaseFirst = 1,
            MercenaryCampFirst = 2
        }

        [Tooltip("Gives preference to the selected mercenary base type")]
        public BaseTypePriority InputBaseTypePriority;

        /// <summary>
        /// Defaults to 3, so owned units below tier 3 are counted and bases holding tier 3 or
        /// higher are removed. Zero disables the filter and also leaves the owned counts empty,
        /// which makes every base pass the win check.
        /// </summary>
        [Tooltip("Tier of units that will be filtered out from the search if the base may contain this unit tier or higher. Ignored when zero")]
        public SharedInt InputForbiddenUnitTiers = AMOUNT_OF_TIERS - 1;

        /// <summary>
        /// Minimum per-tier ratio of owned units to required units. For example, 1.5 accepts 3
        /// owned against 2 required.
        /// </summary>
        [Tooltip("Amount of units the player base should have compared to the target base to determine if it's viable to attack")]
        public SharedFloat InputAmountOfUnitsMultiplier = 1;
        
        [Tooltip("Finds bases that are only equal or lower to a given level, ignored when zero")]
        public SharedInt InputRemoveBasesOverLevel;

        [Tooltip("Minimum amount of seconds to consider for expiration time in order to filter out mercenary bases")]
        public SharedFloat InputMinimumSecondsExpiration;
        
        [Tooltip("Wod Id of a non-combat unit class, to ignore it")]
        public WodIdAsset InputNonCombatUnitClassWodId;

        /// <summary>
        /// Only compared against the filtered candidates to fill
        /// OutputDoesMercenaryBaseFromServerStillExist.
        /// </summary>
        [Tooltip("Wod Id of the mercenary base server calculated")]
        public SharedLong InputServerSelectedMercenaryBaseId;

        public SharedLong OutputSelectedWorldMapObjectId;
        public SharedBool OutputDoesMercenaryBaseFromServerStillExist;

        private WorldMapSystem _worldMapSystem;

        /// <summary>
        /// Captured once per start and used only for its region. Distance scoring reads the
        /// system's current player position instead.
        /// </summary>
        private WorldMapCoordinates _playerBasePosition;

        /// <summary>
        /// Owned unit counts per tier, built once per start and reused in every base's win check.
        /// </summary>
        private readonly Dictionary<int, long> _tierToUnitAmountDictionary = new Dictionary<int, long>(AMOUNT_OF_TIERS);
        private UnitsSystem _unitsSystem;

        public override void OnAwake()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _unitsSystem = Systems.Get<UnitsSystem>();
        }

        public override void OnStart()
        {
            _playerBasePosition = _worldMapSystem.PlayerBasePosition;
            // Cleared first because FillUnitsFromPlayerByTier adds onto existing entries.
            _tierToUnitAmountDictionary.Clear();

            int unitTierToFilterOut = InputForbiddenUnitTiers.Value;
            int nonCombatUnitClassWodId = InputNonCombatUnitClassWodId != null ? InputNonCombatUnitClassWodId.Id : 0;
            FillUnitsFromPlayerByTier(_tierToUnitAmountDictionary, _unitsSystem, unitTierToFilterOut,
                nonCombatUnitClassWodId);
        }

        public override TaskStatus OnUpdate()
        {
            // Each filter tests every base on its own and removes it from the same list, so the
            // filter order does not change the result.
            var mercenaryBases = FindAllMercenaryBasesInRegion(_playerBasePosition.RegionId);
            int expectedBaseLevel = InputRemoveBasesOverLevel.Value;
            if (expectedBaseLevel > 0)
            {
                FilterMercenaryBasesOverLevel(mercenaryBases, expectedBaseLevel);
            }
            int unitTierToFilterOrHigher = InputForbiddenUnitTiers.Value;
            if (unitTierToFilterOrHigher > 0)
            {
                FilterMercenaryBasesWithTooComplexUnits(mercenaryBases, unitTierToFilterOrHigher);
            }

            // A single timestamp per tick keeps the expiry filter and the scoring consistent.
            double currentTimeInSeconds = TimestampUtil.CurrentTime;
            float minimumSecondsExpiration = InputMinimumSecondsExpiration.Value;
            if (minimumSecondsExpiration > 0)
            {
                FilterMercenaryBasesAboutToExpire(mercenaryBases, minimumSecondsExpiration, currentTimeInSeconds);
            }
            
            // Holds the index of the highest score, and ties keep the earlier base. Every
            // surviving base scores at least 30 from its type score, so this stays -1 only when
            // the list is empty.
            int indexOfClosestBase = -1;
            float biggestEstimatedValue = 0;
            for (int i = 0; i < mercenaryBases.Count; i++)
            {
                WorldMapObjectModel model = mercenaryBases[i];
                float estimatedValue = GetEstimatedValueForBase(model, currentTimeInSeconds);

                if (estimatedValue > biggestEstimatedValue)
                {
                    biggestEstimatedValue = estimatedValue;
                    indexOfClosestBase = i;
                }
            }

            if (indexOfClosestBase < 0)
            {
                return TaskStatus.Failure;
            }

            // Checked against the filtered list, so a server-chosen base that a filter removed
            // reports false.
            OutputDoesMercenaryBaseFromServerStillExist.SetValue(DoesMercenaryBaseFromServerStillExist(mercenaryBases));
            OutputSelectedWorldMapObjectId.SetValue(mercenaryBases[indexOfClosestBase].WorldMapObject.Id);
            return TaskStatus.Success;
        }

        private static void FilterMercenaryBasesAboutToExpire(IList<WorldMapObjectModel> mercenaryBases, float minimumSecondsExpiration, double currentTimeInSeconds)
        {
            // Iterating backwards lets RemoveAt drop entries without skipping the one that shifts
            // into the removed slot.
            for (int i = mercenaryBases.Count - 1; i >= 0; i--)
            {
                WorldMapObjectModel model = mercenaryBases[i];
                double actualSecondsToExpire = GetActualSecondsToExpire(model, currentTimeInSeconds);
                if (actualSecondsToExpire < minimumSecondsExpiration)
                {
                    mercenaryBases.RemoveAt(i);
                }
            }
        }

        private float GetEstimatedValueForBase(WorldMapObjectModel worldMapObjectModel,
            double currentTimeInSeconds)
        {
            int nonCombatUnitClassWodId = InputNonCombatUnitClassWodId != null ? InputNonCombatUnitClassWodId.Id : 0;
            bool canWin = CanWinAgainstBase(worldMapObjectModel.WorldMapObject, _tierToUnitAmountDictionary, _worldMapSystem
                , _unitsSystem, InputAmountOfUnitsMultiplier.Value, nonCombatUnitClassWodId);

            // Consider a winnable base expiring in 600 s, 10 tiles away, of the preferred type. It
            // scores 300 + 300/10 + 300 = 630, and the same base failing the win check scores 330.
            float estimatedValue = canWin ? MAX_SECONDS_NOTICEABLE : 0;
            float distanceValue = GetDistanceValue(worldMapObjectModel, currentTimeInSeconds);
            estimatedValue += distanceValue;

            float typeValue = GetTypeValue(worldMapObjectModel);
            estimatedValue += typeValue;

            return estimatedValue;
        }

        private float GetTypeValue(WorldMapObjectModel worldMapObjectModel)
        {
            MercBase mercBase = _worldMapSystem.WorldMapHelper.FindMercBaseWithWodId(worldMapObjectModel.WorldMapObject.MercenaryBaseData.ConfigWodId);
            // With Any, every base gets the full 300, so type has no effect on the ranking.
            if (InputBaseTypePriority == BaseTypePriority.Any)
            {
                return MAX_SECONDS_NOTICEABLE;
            }
            MercBase.MercBaseType mercBaseType = mercBase.BaseTypeEnum;
            // MAX_SECONDS_NOTICEABLE / 10 is integer division and gives 30.
            return (mercBaseType == MercBase.MercBaseType.MercenaryBase
                    && InputBaseTypePriority == BaseTypePriority.MercenaryBaseFirst)
                ||(mercBaseType == MercBase.MercBaseType.MercenaryCamp
                   && InputBaseTypePriority == BaseTypePriority.MercenaryCampFirst)
                    ? MAX_SECONDS_NOTICEABLE
                    : MAX_SECONDS_NOTICEABLE / 10;
        }

        private float GetDistanceValue(WorldMapObjectModel worldMapObjectModel, double currentTimeInSeconds)
        {
            double actualSecondsToExpire = GetActualSecondsToExpire(worldMapObjectModel, currentTimeInSeconds);
            // Remaining lifetime is clamped to 0..300 and divided by the distance, floored at 1
            // tile. For example, 200 s left at 4 tiles gives 50, and an expired base contributes
            // 0.
            float clampedSecondsNoticeable = Mathf.Clamp((float)actualSecondsToExpire, 0, MAX_SECONDS_NOTICEABLE);

            float distanceToBaseInTiles = _worldMapSystem.GetDistance(
                _worldMapSystem.PlayerBasePosition,
                (WorldMapCoordinates)worldMapObjectModel.WorldMapObject.Position);

            return clampedSecondsNoticeable / Math.Max(distanceToBaseInTiles, 1);
        }

        private static double GetActualSecondsToExpire(WorldMapObjectModel worldMapObjectModel, double currentTimeInSeconds)
        {
            // SecondsToExpire is counted from the model's UpdateTime. For example, 600 reported
            // 120 s ago leaves 480, and the result can go negative.
            double elapsedSecondsFromLastUpdateToNow = currentTimeInSeconds - worldMapObjectModel.UpdateTime;
            double actualSecondsToExpire =
                worldMapObjectModel.WorldMapObject.MercenaryBaseData.SecondsToExpire -
                elapsedSecondsFromLastUpdateToNow;
            return actualSecondsToExpire;
        }

        private void FilterMercenaryBasesWithTooComplexUnits(List<WorldMapObjectModel> mercenaryBases,
            int unitTierOrHigherToFilter)
        {
            WorldMapHelper worldMapHelper = _worldMapSystem.WorldMapHelper;
            
            for (int i = mercenaryBases.Count - 1; i >= 0; i--)
            {
                WorldMapObjectModel model = mercenaryBases[i];
                MercBase mercBase = worldMapHelper.FindMercBaseWithWodId(model.WorldMapObject.MercenaryBaseData.ConfigWodId);
                if (HasAnyForbiddenUnitType(mercBase.UnitAmounts, unitTierOrHigherToFilter))
                {
                    mercenaryBases.RemoveAt(i);
                }
            }
        }

        private static bool HasAnyForbiddenUnitType(IList<UnitAmount> unitAmounts, int unitTierOrHigherToFilter)
        {
            UnitsSystem unitsSystem = Systems.Get<UnitsSystem>();
            for (int i = 0; i < unitAmounts.Count; i++)
            {
                UnitAmount unitAmount = unitAmounts[i];
                CombatAssetWod combatAssetWod = unitsSystem.GetCombatAssetWod(unitAmount.TargetWodId);
                // Unknown combat assets are ignored. An entry disqualifies the base only when its
                // tier reaches the limit and its upper amount is above zero.
                if (combatAssetWod != null && combatAssetWod.Tier >= unitTierOrHigherToFilter && unitAmount.Upper > 0)
                {
                    return true;
                }
            }

            return false;
        }


        private void FilterMercenaryBasesOverLevel(IList<WorldMapObjectModel> mercenaryBases,
            int expectedBaseLevel)
        {
            WorldMapHelper worldMapHelper = _worldMapSystem.WorldMapHelper;
            
            for (int i = mercenaryBases.Count - 1; i >= 0; i--)
            {
                WorldMapObjectModel model = mercenaryBases[i];
                int mercBaseLevel =
                    worldMapHelper.GetLevel(model.WorldMapObject);
                // Bases exactly at the expected level are kept.
                if (mercBaseLevel > expectedBaseLevel)
                {
                    mercenaryBases.RemoveAt(i);
                }
            }
        }

        private List<WorldMapObjectModel> FindAllMercenaryBasesInRegion(int regionId)
        {
            var mercenaryBases = new List<WorldMapObjectModel>();
            foreach (WorldMapObjectModel worldMapObjectModel in _worldMapSystem.WorldMapObjects.Values)
            {
                // Only objects that carry mercenary base data and lie in the given region are
                // collected.
                if (worldMapObjectModel.WorldMapObject.MercenaryBaseData != null
                    && worldMapObjectModel.WorldMapObject.Position.RegionId == regionId)
                {
                    mercenaryBases.Add(worldMapObjectModel);
                }
            }

            return mercenaryBases;
        }

        public static void FillUnitsFromPlayerByTier(Dictionary<int, long> tierToUnitAmountDictionary, UnitsSystem unitsSystem,
            int forbiddenUnitTiersOrAbove, int nonCombatUnitClassWodId)
        {
            List<UnitWod> unitWods = unitsSystem.GetRawUnitList();
            for (int i = 0; i < unitWods.Count; i++)
            {
                UnitWod unitWod = unitWods[i];
                // Nothing is counted when the forbidden tier is 0 or less, which leaves the
                // dictionary empty. Units at or above that tier, or of the non-combat class, are
                // also left out.
                if (forbiddenUnitTiersOrAbove > 0
                    && unitWod.Tier < forbiddenUnitTiersOrAbove
                    && unitWod.TargetClassWodId != nonCombatUnitClassWodId)
                {
                    tierToUnitAmountDictionary.TryGetValue(unitWod.Tier, out long amountOfUnits);
                    // Owned counts of every unit type sharing a tier are summed into that tier's
                    // entry.
                    tierToUnitAmountDictionary[unitWod.Tier] = amountOfUnits + unitsSystem.GetOwnedCount(unitWod.Id);
                }
            }
        }

        public static bool CanWinAgainstBase(Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapObject mercenaryBase,
            Dictionary<int, long> ourTierToUnitAmountDictionary, WorldMapSystem worldMapSystem, UnitsSystem unitsSystem, float ourUnitsToMercUnitsRatioToWin,
            int nonCombatUnitClassWodId)
        {
            MercBase mercBase = worldMapSystem.WorldMapHelper.FindMercBaseWithWodId(mercenaryBase.MercenaryBaseData.ConfigWodId);
            var requiredUnitsToBeatBase =
                OutputRequiredAmountOfUnitsToBeatBase.ReadUnitsPerTierFrom(mercBase, unitsSystem, nonCombatUnitClassWodId);

            // Only tiers present in our own dictionary are checked. A required tier we have no
            // entry for is never compared, and an empty dictionary returns true.
            foreach (KeyValuePair<int, long> unitTierAmountPair in ourTierToUnitAmountDictionary)
            {
                int unitTier = unitTierAmountPair.Key;
                long myAmountOfUnits = unitTierAmountPair.Value;
                requiredUnitsToBeatBase.TryGetValue(unitTier, out long amountOfUnits);
                // A tier is skipped when both the required and the owned amounts are at or below
                // the ratio. For example, with a ratio of 1, 0 required and 1 owned is skipped.
                if (amountOfUnits <= ourUnitsToMercUnitsRatioToWin && myAmountOfUnits <= ourUnitsToMercUnitsRatioToWin)
                {
                    continue;
                }
                
                // The required amount is floored at 1 to avoid division by zero. For example, 2
                // owned against 4 required gives 0.5 and fails a ratio of 1, while 3 owned against
                // 0 required gives 3.
                double balanceRatio = myAmountOfUnits / Math.Max(1, (double)amountOfUnits);
                if (balanceRatio < ourUnitsToMercUnitsRatioToWin)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Linear scan of the filtered candidates for the server-chosen id.
        /// </summary>
        private bool DoesMercenaryBaseFromServerStillExist(List<WorldMapObjectModel> worldmapObjects)
        {
            for (int i = 0; i < worldmapObjects.Count; i++)
            {
                if (worldmapObjects[i].WorldMapObject.Id == InputServerSelectedMercenaryBaseId.Value)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
