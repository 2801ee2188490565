/*
 * Behavior-tree action that finds the largest unit count, starting from a desired amount, whose
 * training costs the player can afford. It gets the combat asset system for the unit id and asks
 * it for the costs at each amount, counting down. It checks each cost set against the stats system
 * and writes the first affordable amount to the output variable.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.Behaviors.Runtime;
	using ElroRia.Millennium.Stats;
	using ElroRia.Millenium.Units;
	using ElroRia.Moonshots.Shared;
	using System.Collections.Generic;

	[TaskCategory("PlayerBase/Units")]
	[TaskDescription("Given an expected unit amount, the amount will be lowered until it is possible to recruit the units.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
	public class CalculateMaxCombatantsToTrainTask : Action
	{
		public SharedInt InputCombatantWodId;
		public SharedLong InputCombatantAmountDesired;
		public SharedLong OutputCombatantAmountSelected;

		private UnitsSystem _unitsSystem;
		private TrapsSystem _trapsSystem;
		private MillenniumStatsSystem _statSystem;

		public override void OnAwake()
		{
			this._unitsSystem = Systems.Get<UnitsSystem>();
			this._trapsSystem = Systems.Get<TrapsSystem>();
			this._statSystem = Systems.Get<MillenniumStatsSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			CombatAssetSystem combatBuildingSystem = HasTrainingRequirements.GetCombatAssetForCombatantType(this.InputCombatantWodId.Value, this._unitsSystem, this._trapsSystem);
			// calculates the threshold
			long amountCombatant = this.InputCombatantAmountDesired.Value;

			bool canAfford;
			long originalValue;
			Dictionary<int, long> costs;
			// The amount drops by one on each pass. Example: desired 5 with only 3 affordable
			// checks 5, 4 and 3, then stops at 3. originalValue holds the amount just tested,
			// because the while condition has already decremented amountCombatant after a failed
			// check.
			do
			{
				originalValue = amountCombatant;
				costs = combatBuildingSystem.GetCosts(this.InputCombatantWodId.Value, amountCombatant);
				canAfford = this._statSystem.CanAffordResourceCosts(costs);
				if (canAfford)
				{
					break;
				}
			}
			while (--amountCombatant > 0);

			// Fails when no amount down to 1 is affordable. It also fails when the desired amount
			// was zero or negative, in which case exactly one check is made at that amount.
			if (!canAfford || originalValue <= 0)
			{
				return TaskStatus.Failure;
			}

			this.OutputCombatantAmountSelected.SetValue(originalValue);
			return TaskStatus.Success;
		}
	}
}
