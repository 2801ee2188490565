/*
 * Confirmation dialog whose one label formats the peace shield's remaining time into a localized
 * string; the text is built first, then the base layout and label are spawned in order.
 */
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Dialogs
{
	public class PeaceShieldConfirmationDialog : DialogWidget<DialogParameters>
	{
		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Content;
		[SerializeField]
		protected LocalizationKey TextFormatString;



		protected override IPromise InitializeData()
		{
			Content.Parameters.Text = TextFormatString.Text(Systems.Get<ConsumablesSystem>().GetHandler<ConsumablePeaceShieldHandler>().TimeLeft.ToTimeString());

			return Promise.Sequence(
				() => base.InitializeData(),
				() => SpawnContentInLayout(Content, Content.Parameters));
		}
	}
}
