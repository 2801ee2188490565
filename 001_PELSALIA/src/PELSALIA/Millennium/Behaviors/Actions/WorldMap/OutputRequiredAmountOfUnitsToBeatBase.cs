/*
 * Behaviour-tree action that turns a mercenary base's configured garrison into a per-tier array of
 * unit counts, scaled by a multiplier and rounded up. The update resolves the object, its
 * mercenary data and its config entry, and fails if any of them is missing. It then sums the upper
 * amounts per tier with ReadUnitsPerTierFrom and flattens them with UnitTierToAmountMapToArray.
 * Both helpers are static and are also used by the player-units task, so arrays from the two line
 * up tier by tier only when both contain the same tiers.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	/// <summary>
	/// Outputs the amount of units that would be required for a given battle, per tier.
	/// </summary> 
	[TaskCategory(nameof(WorldMap) + "/Marches")]
	[TaskDescription("Outputs the amount of units that would be required, per tier, to beat a given base.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
	public class OutputRequiredAmountOfUnitsToBeatBase : BehaviorDesigner.Runtime.Tasks.Action
	{
		[Tooltip("Id of the mercenary base or camp to check")]	
		public SharedLong InputMercenaryBaseId;

		[Tooltip("Wod Id of a non-combat unit class, to ignore it")]
		public WodIdAsset InputNonCombatUnitClassWodId;

		[Tooltip("Amount of units the player base should have compared to the target base to determine if it's viable to attack")]
		public SharedFloat InputAmountOfUnitsMultiplier = 1f;

		[RequiredField]
		public SharedLongArray OutputUnitsPerTierToWin;

		private WorldMapSystem _worldMapSystem;
		private UnitsSystem _unitsSystem;

		public override void OnAwake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_unitsSystem = Systems.Get<UnitsSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			var mercBaseId = this.InputMercenaryBaseId.Value;
			var worldmapObject = _worldMapSystem.GetObjectById(mercBaseId);

			if (worldmapObject != null && worldmapObject.MercenaryBaseData != null)
			{
				var mercenaryBaseWod = _worldMapSystem.WorldMapHelper.FindMercBaseWithWodId(worldmapObject.MercenaryBaseData.ConfigWodId);

				if (mercenaryBaseWod != null)
				{
					var ignoredTargetClass = InputNonCombatUnitClassWodId != null ? InputNonCombatUnitClassWodId.Id : 0;
					var tierToAmountMap = ReadUnitsPerTierFrom(mercenaryBaseWod, _unitsSystem, ignoredTargetClass);
					// The multiplier is held as a double so the product is computed in double
					// precision before rounding up: 7 units with a multiplier of 1.5 give 10.5,
					// which becomes 11.
					double amountOfUnitsMultiplier = InputAmountOfUnitsMultiplier.Value;
					var tierAmounts = UnitTierToAmountMapToArray(tierToAmountMap);

					for (var index = 0; index < tierAmounts.Length; index++)
					{
						var actualAmountPerTier = tierAmounts[index];
						tierAmounts[index] = (long) Math.Ceiling(actualAmountPerTier * amountOfUnitsMultiplier);
					}

					// An empty garrison still succeeds and produces an empty array.
					OutputUnitsPerTierToWin.SetValue(tierAmounts);

					return TaskStatus.Success;
				}
			}

			return TaskStatus.Failure;
		}

		public static Dictionary<int, long> ReadUnitsPerTierFrom(MercBase mercenaryBaseWod, UnitsSystem unitsSystem, int nonCombatUnitClassWodId)
		{
			var tierToAmountMap = new Dictionary<int, long>();

			for (var index = 0; index < mercenaryBaseWod.UnitAmounts.Count; index++)
			{
				var unitAmount = mercenaryBaseWod.UnitAmounts[index];
				var unitWod = unitsSystem.GetUnitWod(unitAmount.TargetWodId);

				if (unitWod != null && unitWod.TargetClassWodId != nonCombatUnitClassWodId)
				{
					// TryGetValue leaves amount at 0 for a new tier, so the first unit of a tier
					// starts the sum; for example, two tier-2 entries with upper amounts of 10 and
					// 5 give 15.
					tierToAmountMap.TryGetValue(unitWod.Tier, out var amount);
					amount += unitAmount.Upper;
					tierToAmountMap[unitWod.Tier] = amount;
				}
			}

			return tierToAmountMap;
		}

		public static long[] UnitTierToAmountMapToArray(Dictionary<int, long> tierToAmountDictionary, long[] outputArray = null)
		{
			var tierAmounts = tierToAmountDictionary.Count;
			// A passed array is reused only when its length matches the tier count; otherwise a
			// new array is returned, so callers must use the return value.
			var outputActualArray = (outputArray == null || outputArray.Length != tierAmounts) ? new long[tierAmounts] : outputArray;
			var tierList = tierToAmountDictionary.Keys.ToList();
			// The keys are sorted ascending, so each index is the tier's rank and not its number:
			// {3:40, 1:10} becomes [10, 40].
			tierList.Sort();

			for (var counter = 0; counter < tierAmounts; counter++)
			{
				var currentTier = tierList[counter];
				outputActualArray[counter] = tierToAmountDictionary[currentTier];
			}

			return outputActualArray;
		}
	}
}
