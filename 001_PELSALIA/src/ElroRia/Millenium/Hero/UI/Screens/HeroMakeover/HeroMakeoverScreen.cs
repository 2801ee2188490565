/*
 * Lets the player pick a new hero look and confirm it, in either use-from-inventory or buy-and-use
 * mode. The starting model comes from the hero system's current VisualWodId and is passed to the
 * content widget. The content widget reports every pick back through OnModelSelected, which
 * records the pick and enables confirm only when it differs from the current look. Confirming
 * registers for the customization response event and sends the change through the consumables
 * change-hero-image handler. The screen closes when that response arrives, or when the player
 * presses cancel.
 */
using Assets.ElroRia.Millenium.Scripts.Hero.UI.Screens.HeroMakeover;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Millenium.Hero.Events.HeroVisualCustomization;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Screens.HeroMakeover
{
    public class HeroMakeoverScreen : ScreenWidget<HeroMakeoverScreenParameters>
    {
		[SerializeField, SlotConstrain(typeof(ScreenTitleBar))] protected StringSlotContent TitleBar;
		[SerializeField, SlotConstrain(typeof(HeroMakeoverContent))] protected SlotContent Content;
		[SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent CancelButton;
		[SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent ConfirmButton;
		
		[SerializeField] protected DefaultButtonParameters PurchaseAndUseParameters;
		[SerializeField] protected DefaultButtonParameters UseFromInventoryParameters;

		private int _model;
        protected override IPromise InitializeData()
        {
            // Seeds the selection with the look the hero already has, so confirming without
            // picking anything else would request the same model.
            _model = Systems.Get<HeroSystem>().VisualWodId;

			// Both parameter sets are cloned, so the changes below stay on this screen's copy and
			// do not alter the shared serialized defaults.
			ConfirmButton.Parameters = Model.PurchaseAndUse ? PurchaseAndUseParameters.Clone() : UseFromInventoryParameters.Clone();
			// In buy-and-use mode the button shows the consumable's cost, which is read with 0 as
			// the second argument. In inventory mode the inline text is left empty.
			ConfirmButton.Parameters.OptionalInlineText = Model.PurchaseAndUse ? Systems.Get<ConsumablesSystem>().GetCost(Model.ConsumableId, 0).ToQuantityString() : string.Empty;
			// Confirm starts out disabled and becomes usable only once OnModelSelected runs with a
			// model that differs from the current one.
			ConfirmButton.Parameters.Enabled = false;

			CancelButton.Parameters.Action = OnCancelPressed;
			ConfirmButton.Parameters.Action = OnConfirmPressed;
			
			return Promise.All(
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(Content, new HeroMakeoverContentParameters { ModelSelected = OnModelSelected, CurrentModel = _model }),
                SpawnContentInLayout(CancelButton, CancelButton.Parameters),
                SpawnContentInLayout(ConfirmButton, ConfirmButton.Parameters),
                base.InitializeData()
                );
        }

		private void OnModelSelected(int modelId)
		{
			_model = modelId;

			var confirmButtonWidget = ConfirmButton.As<DefaultButtonWidget>();
			if (confirmButtonWidget != null)
			{
				// The content's first report of the current model arrives while the confirm button
				// may not be spawned yet, which is why the null check is there. Picking the model
				// the hero already uses, for example 5 when VisualWodId is 5, leaves confirm
				// disabled.
				confirmButtonWidget.Interactable = Systems.Get<HeroSystem>().VisualWodId != modelId;
			}
		}
		
        private void OnConfirmPressed()
        {
			// The listener is added before the request is sent, so a response that is raised
			// during the request is still caught.
			EventsManager.AddListener<HeroVisualCustomizationResponseEvent>(OnHeroVisualCustomizationResponseEvent);
			var handler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableChangeHeroImageHandler>();
			handler.RequestChanges(_model, Model.ConsumableId, Model.PurchaseAndUse);
		}

		private void OnHeroVisualCustomizationResponseEvent(HeroVisualCustomizationResponseEvent eventData)
		{
			// The listener is removed as soon as the response arrives, so a later response does
			// not close the screen a second time.
			EventsManager.RemoveListener<HeroVisualCustomizationResponseEvent>(OnHeroVisualCustomizationResponseEvent);
			Close();
		}
		
		private void OnCancelPressed()
		{
			// Removes any listener added by an earlier confirm press that has not yet been
			// answered, so a late response cannot fire after this screen has closed.
			EventsManager.RemoveListener<HeroVisualCustomizationResponseEvent>(OnHeroVisualCustomizationResponseEvent);
			Close();
		}

		private void OnEmptyClick()
		{
		}
	}
}
