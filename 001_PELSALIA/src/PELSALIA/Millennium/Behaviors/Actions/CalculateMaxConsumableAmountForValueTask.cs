/*
 * Behavior-tree action that recommends how many of one owned consumable to use so that their
 * combined primary effect comes close to a target value. It fails for an unknown consumable or
 * when the player owns none. Otherwise it starts from the count needed to reach the target, capped
 * by inventory, and lowers it until the total fits within the target times a multiplier.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.Behaviors.Runtime;
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Moonshots.Millenium.Consumables.Handlers;
	using ElroRia.Moonshots.Millenium.Consumables.Metadata;
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Moonshots.Shared;
	using System;
	using Action = BehaviorDesigner.Runtime.Tasks.Action;

	[TaskCategory("PlayerBase/Consumables")]
	[TaskDescription("Calculates the maximum amount of consumables necessary to get the closest (but under) the value given. No more items than available in inventory will be picked. Fails when consumable does not exist or player does not own any.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Consumables.png")]
	public class CalculateMaxConsumableAmountForValueTask : Action
	{
		public SharedInt InputConsumableWodId;
		public SharedLong InputMaxValueAllowed;
		/// <summary>
		/// Scales only the upper bound used when lowering the count; the starting count still comes
		/// from the unscaled InputMaxValueAllowed.
		/// </summary>
		public SharedFloat InputMaxValueMultiplier = 1;

		[SharedRequired]
		public SharedInt OutputRecommendedSelectedAmount;

		private InventorySystem _inventorySystem;
		private ConsumablesSystem _consumableSystem;

		/// <summary>
		/// The systems are fetched again each time the task starts, not once on awake.
		/// </summary>
		public override void OnStart()
		{
			this._inventorySystem = Systems.Get<InventorySystem>();
			this._consumableSystem = Systems.Get<ConsumablesSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			int consumableWodId = this.InputConsumableWodId.Value;
			ConsumableWod consumableWod = this._consumableSystem.GetConsumableByWod(consumableWodId);
			if (consumableWod == null)
			{
				return TaskStatus.Failure;
			}
			int playerConsumableAmount = this._inventorySystem.GetConsumableCountById(consumableWodId);
			if (playerConsumableAmount <= 0)
			{
				return TaskStatus.Failure;
			}

			IConsumableHandler handler = this._consumableSystem.GetHandler(consumableWodId);
			double primaryEffectValue = handler.GetPrimaryEffectValue(consumableWod.TargetContentWodId);

			long maxValueAllowed = this.InputMaxValueAllowed.Value;

			// The division is done in double because primaryEffectValue is a double. Example:
			// target 1000, effect 300, 5 owned gives ceil(3.33) = 4 and min(4, 5) = 4. With
			// multiplier 1 the bound is 1000; 4 × 300 = 1200 exceeds it, so the loop below lowers
			// the count to 3 (900).
			int amountNeeded = Math.Min((int)Math.Ceiling(maxValueAllowed / primaryEffectValue), playerConsumableAmount);
			double fullAmount = (double)maxValueAllowed * this.InputMaxValueMultiplier.Value;
			// The count never drops below 1, so one item is still recommended when its effect
			// alone is over the bound.
			while (amountNeeded * primaryEffectValue > fullAmount && amountNeeded > 1)
			{
				--amountNeeded;
			}

			this.OutputRecommendedSelectedAmount.SetValue(amountNeeded);
			return TaskStatus.Success;
		}
	}
}
