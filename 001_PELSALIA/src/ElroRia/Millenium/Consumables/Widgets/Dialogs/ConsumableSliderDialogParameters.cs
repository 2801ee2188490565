/*
 * Parameters for a consumable slider dialog: a callback taking an int, an entry action type and a
 * consumable id. Set assigns all three together and returns the instance for chaining.
 */
namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
	using System;
	using ElroRia.Moonshots.Shared;

	public class ConsumableSliderDialogParameters : WidgetParameters
	{
		public ConsumableSliderDialogParameters()
		{
		}

		public System.Action<int> ActionClicked { get; protected set; }

		public ConsumableEntry.ActionType ActionType { get; protected set; }

		public int ConsumableId { get; protected set; }

		public ConsumableSliderDialogParameters Set(Action<int> actionClicked, ConsumableEntry.ActionType actionType, int consumableId)
		{
			this.ActionClicked = actionClicked;
			this.ActionType = actionType;
			this.ConsumableId = consumableId;
			return this;
		}
	}
}
