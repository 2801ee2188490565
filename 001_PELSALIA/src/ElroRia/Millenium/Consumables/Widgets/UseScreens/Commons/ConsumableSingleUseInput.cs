/*
 * A single-use input that shows a small consumable entry icon beside a use button. Each press of
 * the button reports exactly one consumable used to the model.
 */
namespace ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons
{
	using System;
  using PELSALIA.Millennium;
  using UnityEngine;
	using ElroRia.Moonshots.Shared;

	public sealed class ConsumableSingleUseInput : Widget<ConsumableUseInputParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(ConsumableEntrySmall))]
		private SlotContent Icon;

		[SlotConstrain(typeof(DefaultButtonWidget))]
		[SerializeField]
		private DefaultButtonSlotContent Use;
		
		protected override IPromise InitializeData()
		{
			Use.Parameters.Action = ConsumableUsed;
	
			return Promise.All(
				SpawnContentInLayout(Icon, new ConsumableEntrySmallParameters().Set(Model.ConsumableId)),
				SpawnContentInLayout(Use, Use.Parameters)
				);
		}

		/// <summary>
		/// This property is write-only. It toggles whether the use button can be pressed and needs
		/// the button to have been spawned first.
		/// </summary>
		public bool InputEnable
		{
			set
			{
				Use.As<DefaultButtonWidget>().Interactable = value;
			}
		}

		private void ConsumableUsed()
		{
			Model.ConsumablesUsed(1);
		}

		/// <summary>
		/// Updates the model id and the spawned icon in place, without respawning anything.
		/// </summary>
		public void SetConsumable(int consumableId)
		{
			Model.ConsumableId = consumableId;
			Icon.As<ConsumableEntrySmall>().SetConsumable(consumableId);
		}
	}
}
