/*
 * Renames the hero through the shared player rename dialog. The dialog opens showing the hero's
 * current name. On confirm, it listens for the name customization response and sends the change
 * through the consumables rename handler, using the consumable id and buy mode from its model. Any
 * error in the response is shown in the dialog.
 */
using ElroRia.Millenium.Account.Widgets;
using ElroRia.Millenium.Hero.Events.HeroNameCustomization;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Screens.HeroRename
{
    public class HeroRenameDialog : PlayerRenameDialog
    {
        protected override string InitialString => Systems.Get<HeroSystem>().Name;

        protected override void OnAffirmative()
        {
            // Registering through this.Listeners() ties the listener to this dialog, and it is
            // added before the request so that the response is not missed.
            this.Listeners().Add<HeroNameCustomizationResponseEvent>(OnHeroNameCustomizationResponseEvent);
            
            ConsumableRenameHandler handler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableRenameHandler>(ConsumableType.RenameHero);
            handler.RenameHero(Model.ConsumableId, ChangedName, Model.BuyAndUse);
        }

        private void OnHeroNameCustomizationResponseEvent(HeroNameCustomizationResponseEvent eventData)
        {
            ShowErrorMessage(eventData.Error);
        }
    }
}
