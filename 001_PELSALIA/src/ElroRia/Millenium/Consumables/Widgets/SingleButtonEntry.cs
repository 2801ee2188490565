/*
 * A list entry with one default button whose action passes the entry's ItemId to the model's
 * Action. Base data setup and the button spawn run together and finish when both promises resolve.
 */
using System;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public class SingleButtonEntry : ListEntry<ItemAndActionParameters>
    {
		[SerializeField]
		[SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent Button;

		protected override IPromise InitializeData()
		{
			// Assigned before the spawn call, which receives these same parameters.
			Button.Parameters.Action = OnAction;
			return Promise.All(base.InitializeData(), base.SpawnContentInLayout(Button, Button.Parameters));
		}

		protected void OnAction()
		{
			base.Model.Action(base.Model.ItemId);
		}
	}
}
