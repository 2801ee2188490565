/*
 * Teleport confirmation dialog that sets the affirmative button to a serialized buy button showing
 * the consumable price, or to the action bar's own use button when the player already has the
 * consumable.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.UI.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Dialogs
{
	public class TeleportConfirmationDialog : DialogWidget<TeleportConfirmationDialogParameters>
	{
		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent Content;
		
		[SerializeField]
		protected DefaultButtonParameters _buyButtonParameters;
		
		protected DefaultButtonParameters _useButtonParameters;

		protected override IPromise InitializeData()
		{
			SetActionButton();
			
			return Promise.Sequence(
				() => base.InitializeData(),
				() => SpawnContentInLayout(Content, Content.Parameters));
		}

		void SetActionButton()
		{
			// The action bar's original affirmative parameters are captured once, before any swap,
			// so a later initialization can put them back.
			if (_useButtonParameters == null)
			{
				_useButtonParameters = ActionBar.Parameters.Affirmative;
			}
			if (!Model.HasConsumable)
			{
				ActionBar.Parameters.Affirmative = _buyButtonParameters;
				ActionBar.Parameters.Affirmative.OptionalInlineText = Model.ConsumablePrice.ToString();

			}
			else
			{
				ActionBar.Parameters.Affirmative = _useButtonParameters;
			}
		}
	}
}
