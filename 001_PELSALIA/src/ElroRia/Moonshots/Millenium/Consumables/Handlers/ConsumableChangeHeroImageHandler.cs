/*
 * Handles the change hero image consumable. Both inventory use and buy-and-use only open the hero
 * makeover screen, passing the consumable id and whether a purchase is needed. The request itself
 * goes out through RequestChanges. In the purchase case, that request is sent only from the
 * hard-currency action's callback.
 */
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Hero.Events.HeroVisualCustomization;
using ElroRia.Millenium.Hero.UI.Screens.HeroMakeover;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableChangeHeroImageHandler : ConsumableHandler
    {
        #region Attributes
        [UnityEngine.SerializeField]
        private AssetReference _heroMakeoverScreen;

        #endregion

        public override ConsumableType Type
        {
            get { return ConsumableType.ChangeHeroImage; }
        }

        public override void UseConsumableFromInventory(int consumableId, int amount)
        {
            var screenParameters = new HeroMakeoverScreenParameters(
                consumableId, 
                buyAndUse: false);

            EventsManager.SendEvent(new OpenScreen().Set(_heroMakeoverScreen.AssetName, screenParameters));
        }

        /// <summary>
        /// The amount and shouldTryForHardCurrency arguments are ignored; the purchase decision
        /// travels in the screen parameters instead.
        /// </summary>
        public override void BuyAndUseConsumable(int consumableId, int amount, bool shouldTryForHardCurrency = true)
        {
            var screenParameters = new HeroMakeoverScreenParameters(
                consumableId, 
                buyAndUse: true);

            EventsManager.SendEvent(new OpenScreen().Set(_heroMakeoverScreen.AssetName, screenParameters));
        }

        public void RequestChanges(int model, int consumableId, bool purchaseAndUse)
        {
            if (purchaseAndUse)
            {
                // This charges for exactly one unit, and the request is sent with its purchase
                // flag set to true only from the callback.
                Systems.Get<CurrencySystem>().TryHardCurrencyAction(
                    consumableId,
                    1,
                    () =>
                    {
                        EventsManager.SendEvent(new HeroVisualCustomizationRequestEvent().Set(model, consumableId, true));
                    },
                    HardCurrencyActionType.BuyAndUseConsumable);
            }
            else
            {
                EventsManager.SendEvent(new HeroVisualCustomizationRequestEvent().Set(model, consumableId, false));
            }
        }
    }
}
