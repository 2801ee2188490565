/*
 * Dialog parameters that add a consumable id to the base affirmative, negative and secondary
 * callbacks. Set stores them all and returns the instance for chaining.
 */
namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
	using System;
	using ElroRia.Moonshots.Shared;

	public class ConsumableDialogParameters : DialogParameters
	{
		public ConsumableDialogParameters()
		{
		}

		public System.Action ActionClicked { get; protected set; }

		public System.Action SecondaryActionClicked { get; protected set; }

		public int ConsumableId { get; protected set; }

		public ConsumableDialogParameters Set(int consumableId, Action affirmative, Action negative = null, Action secondary = null)
		{
			base.Set(affirmative, negative, secondary);
			this.ConsumableId = consumableId;
			return this;
		}
	}
}
