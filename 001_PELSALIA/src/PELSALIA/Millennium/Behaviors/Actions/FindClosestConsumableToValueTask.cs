/*
 * Behavior-tree action that picks, among player-purchasable consumables of one type that the
 * player owns, the one with the largest primary effect not above a threshold. It gets candidate
 * ids from the consumables system and skips those with no inventory count. It evaluates the rest
 * with a single handler for the type, then outputs the winning id or fails.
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
	using System.Collections.Generic;

	[TaskCategory("PlayerBase/Consumables")]
	[TaskDescription("Returns the closest consumable below the given value. Fails when no consumable is below the given value.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Consumables.png")]
	public class FindClosestConsumableToValueTask : Action
	{
		public ConsumableType InputConsumableType;
		public SharedLong InputConsumableValueThreshold;

		[SharedRequired]
		public SharedInt OutputConsumableWodId;

		private ConsumablesSystem _consumableSystem;
		private InventorySystem _inventorySystem;

		public override void OnStart()
		{
			this._consumableSystem = Systems.Get<ConsumablesSystem>();
			this._inventorySystem = Systems.Get<InventorySystem>();
		}

		public override TaskStatus OnUpdate()
		{
			List<int> consumableIdList = this._consumableSystem.GetConsumablesByType(this.InputConsumableType, ConsumablesSystem.ConsumableSource.CanBePurchasedByPlayer);
			ConsumableHandler consumableHandler = this._consumableSystem.GetHandler<ConsumableHandler>(this.InputConsumableType);
			long threshold = this.InputConsumableValueThreshold.Value;

			// Id 0 means nothing was selected. Starting the best value at 0 means a consumable
			// whose effect is 0 or less is never picked.
			int targetConsumableId = 0;
			long targetConsumableValue = 0;
			for (int i = 0; i < consumableIdList.Count; i++)
			{
				int targetConsumableWodId = consumableIdList[i];
				int playerConsumableCount = this._inventorySystem.GetConsumableCountById(targetConsumableWodId);
				if (playerConsumableCount <= 0)
				{
					continue;
				}

				ConsumableWod consumableWod = this._consumableSystem.GetConsumableByWod(targetConsumableWodId);
				long tempConsumableValue = (long)consumableHandler.GetPrimaryEffectValue(consumableWod.TargetContentWodId);
				// The strict greater-than keeps the first of several equal values. Example:
				// threshold 500 and owned effects 100, 400 and 600 selects 400, because 600 is
				// over the threshold.
				if (tempConsumableValue > targetConsumableValue && tempConsumableValue <= threshold)
				{
					targetConsumableId = targetConsumableWodId;
					targetConsumableValue = tempConsumableValue;
					continue;
				}
			}

			// Fails when no owned consumable has an effect between 1 and the threshold.
			if (targetConsumableId != 0)
			{
				this.OutputConsumableWodId.SetValue(targetConsumableId);
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}
