/*
 * Behavior-tree condition that compares a consumable's primary effect value with a shared number
 * using a chosen operator. It gets the consumable and its handler from the consumables system and
 * fails if either is missing. It then returns Success when the comparison holds and Failure when
 * it does not.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using PELSALIA.Millennium.Behaviors.Runtime;
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Moonshots.Millenium.Consumables.Metadata;
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Moonshots.Shared;

	[TaskCategory("PlayerBase/Consumables")]
	[TaskDescription("Compares the amount that a consumable gives with a value, via a given operation. Fails when the consumable does not exists")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Consumables.png")]
	public class CompareConsumableLongValue : Conditional
	{
		/// <summary>
		/// The operator is applied as effectValue op InputValueToCompareWith, with the consumable's
		/// effect on the left side.
		/// </summary>
		public enum Operation
		{
			LessThan, LessThanOrEqualTo, EqualTo, NotEqualTo, GreaterThanOrEqualTo, GreaterThan
		}

		public SharedInt InputConsumableWodId;
		public Operation InputOperation;
		public SharedLong InputValueToCompareWith;

		private ConsumablesSystem _consumableSystem;

		public override void OnStart()
		{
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
			ElroRia.Moonshots.Millenium.Consumables.Handlers.IConsumableHandler handler = this._consumableSystem.GetHandler(consumableWodId);
			if (handler == null)
			{
				return TaskStatus.Failure;
			}
			// Casting the handler's double to long drops the fraction toward zero, so an effect of
			// 250.9 compared EqualTo 250 succeeds.
			long effectValue = (long)handler.GetPrimaryEffectValue(consumableWod.TargetContentWodId);
			long inputValue = this.InputValueToCompareWith.Value;
			switch (this.InputOperation)
			{
				case Operation.LessThan: return effectValue < inputValue ? TaskStatus.Success : TaskStatus.Failure;
				case Operation.LessThanOrEqualTo: return effectValue <= inputValue ? TaskStatus.Success : TaskStatus.Failure;
				case Operation.EqualTo: return effectValue == inputValue ? TaskStatus.Success : TaskStatus.Failure;
				case Operation.NotEqualTo: return effectValue != inputValue ? TaskStatus.Success : TaskStatus.Failure;
				case Operation.GreaterThanOrEqualTo: return effectValue >= inputValue ? TaskStatus.Success : TaskStatus.Failure;
				case Operation.GreaterThan: return effectValue > inputValue ? TaskStatus.Success : TaskStatus.Failure;
			}
			// Reached only for an operator value outside the enum's named members, which is
			// treated as Failure.
			return TaskStatus.Failure;
		}
	}
}
