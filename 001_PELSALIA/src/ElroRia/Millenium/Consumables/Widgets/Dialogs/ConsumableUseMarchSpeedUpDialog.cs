/*
 * Adds a march boost slot to the consumable use dialog, filled with the march id and the
 * consumable's active boost quantity, and spawned in parallel with the base dialog content.
 */
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.UI.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
	
	public class ConsumableUseMarchSpeedUpDialog : ConsumableUseDialog
	{
		[SerializeField, SlotConstrain(typeof(MarchBoost))]
		protected SlotContent MarchBoost;

		protected override IPromise InitializeData()
		{
			var marchBoostParameters = new MarchBoostParameters();

			var parameters = Model as ConsumableUseMarchSpeedUpDialogParameters;

			// With a plain ConsumableUseDialogParameters model the boost parameters stay unset,
			// but the slot is still spawned.
			if (parameters != null)
				marchBoostParameters.Set(parameters.MarchId, Systems.Get<ConsumablesSystem>().GetActiveMarchBoostQuantity(Model.ConsumableId));

			return Promise.All(
				base.InitializeData(),
				SpawnContentInLayout(MarchBoost, marchBoostParameters));
		}
	}

	/// <summary>
	/// Adds the march id to the use dialog model; SetMarchId returns the same instance for
	/// chaining.
	/// </summary>
	public class ConsumableUseMarchSpeedUpDialogParameters : ConsumableUseDialogParameters
	{
		public long MarchId { get; protected set; }

		public ConsumableUseMarchSpeedUpDialogParameters SetMarchId(long marchId)
		{
			MarchId   = marchId;
			return this;
		}
	}
}
