/*
 * Model for the teleport confirmation dialog, carrying whether the player already owns the
 * consumable and the price shown on the buy button.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class TeleportConfirmationDialogParameters : DialogParameters
	{
		public TeleportConfirmationDialogParameters(Action affirmative, Action negative = null, bool hasConsumable = false, int consumablePrice = 0) : base(affirmative, negative)
		{
			HasConsumable = hasConsumable;
			ConsumablePrice = consumablePrice;
		}
		
		/// <summary>
		/// Installs empty delegates for all three buttons, so pressing any of them does nothing.
		/// </summary>
		public TeleportConfirmationDialogParameters()
		{
			Affirmative = delegate { };
			Secondary = delegate { };
			Negative = delegate { };
			HasConsumable = false;
			ConsumablePrice = 0;
		}
		
		public bool HasConsumable { get; protected set; }
		public int ConsumablePrice { get; protected set; }
	}
}
