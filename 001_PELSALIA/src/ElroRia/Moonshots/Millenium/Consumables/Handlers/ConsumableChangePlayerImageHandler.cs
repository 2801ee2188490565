/*
 * Handles the change player image consumable. Inventory use opens the player icon screen, and
 * ChangeImage later sends the equip request for the chosen icon, either directly or after a
 * one-unit hard-currency action when buying.
 */
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableChangePlayerImageHandler : ConsumableHandler
    {
        #region Attributes

        [UnityEngine.SerializeField]
        private AssetReference _changePlayerIconScreen;

        #endregion

        public override ConsumableType Type
        {
            get { return ConsumableType.ChangePlayerImage; }
        }

        public override void UseConsumableFromInventory(int consumableId, int amount)
        {
            EventsManager.SendEvent(new OpenScreen().Set(_changePlayerIconScreen.AssetName));
        }

        public void ChangeImage(int iconId, bool buyAndUse)
        {
            // The consumable id comes from the profile system rather than from the caller, so
            // callers pass only the icon and the buy flag.
            int consumableId = Systems.Get<PlayerProfileSystem>().SystemHelper.ChangeVisualConsumableId;

            if (buyAndUse)
            {
                Systems.Get<CurrencySystem>().TryHardCurrencyAction(
                    consumableId,
                    1,
                    () => { EventsManager.SendEvent(new ProfileIconEquipRequestEvent(iconId, consumableId, true)); },
                    HardCurrencyActionType.BuyAndUseConsumable);
            }
            else
            {
                EventsManager.SendEvent(new ProfileIconEquipRequestEvent(iconId, consumableId, false));
            }
        }
    }
}
