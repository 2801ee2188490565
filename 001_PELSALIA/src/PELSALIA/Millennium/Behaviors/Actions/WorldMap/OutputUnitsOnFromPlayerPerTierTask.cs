/*
 * Behaviour-tree action that counts the units the player owns per tier and outputs them as an
 * array sorted by tier, in the same layout as the mercenary base counts. Tiers at or above the
 * forbidden tier are kept as zero entries, and units of the non-combat class are left out.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using ElroRia.Millenium.Units.Metadata;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	/// <summary>
	/// Outputs the amount of units the player owns, per tier.
	/// </summary> 
	[TaskCategory(nameof(WorldMap) + "/Marches")]
	[TaskDescription("Outputs the amount of units the current player base has")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
	public class OutputUnitsOnFromPlayerPerTierTask : Action
	{
		[Tooltip("Wod Id of a non-combat unit class, to ignore it")]
		public WodIdAsset InputNonCombatUnitClassWodId;

		[Tooltip("Tier of units that will be filtered out from the search if the base may contain this unit tier or higher. Ignored when zero")]
		public SharedInt InputForbiddenUnitTiers = 3;

		[RequiredField]
		public SharedLongArray OutputUnitsPerTierToWin;

		private UnitsSystem _unitsSystem;

		public override void OnAwake()
		{
			_unitsSystem = Systems.Get<UnitsSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			var tierAmounts = _unitsSystem.GetAmountOfTiers();
			var inputForbiddenTier = this.InputForbiddenUnitTiers.Value;
			// The tier count only sets the dictionary's initial capacity; the keys come from the
			// unit list.
			var tierToAmountMap = new Dictionary<int, long>(tierAmounts);
			var ignoredTargetClass = InputNonCombatUnitClassWodId != null ? InputNonCombatUnitClassWodId.Id : 0;

			var rawUnitList = _unitsSystem.GetRawUnitList();

			for (var index = 0; index < rawUnitList.Count; index++)
			{
				var unitWod = rawUnitList[index];

				// This check runs before the class filter, so a forbidden tier gets a zero entry
				// even from a non-combat unit. With an input of 3 and owned tiers 1 to 4, the
				// output is [a, b, 0, 0].
				if (inputForbiddenTier > 0 && unitWod.Tier >= inputForbiddenTier)
				{
					tierToAmountMap[unitWod.Tier] = 0;
				}
				else if (ignoredTargetClass != unitWod.TargetClassWodId)
				{
					tierToAmountMap.TryGetValue(unitWod.Tier, out var amount);
					amount += _unitsSystem.GetOwnedCount(unitWod.Id);
					tierToAmountMap[unitWod.Tier] = amount;
				}
			}

			var output = OutputRequiredAmountOfUnitsToBeatBase.UnitTierToAmountMapToArray(tierToAmountMap);
			OutputUnitsPerTierToWin.SetValue(output);

			return TaskStatus.Success;
		}
	}
}
