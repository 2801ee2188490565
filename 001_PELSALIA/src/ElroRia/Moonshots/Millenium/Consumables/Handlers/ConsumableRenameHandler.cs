/*
 * Handles rename consumables for the player and for heroes by opening a rename dialog and, once a
 * name is given, sending the matching name-change request event. Buying and using from the
 * inventory share one dialog, told apart by the BuyAndUse flag in its parameters. RenamePlayer and
 * RenameHero take that flag back; when it is set, the request goes out only through the
 * hard-currency action's callback.
 */
using ElroRia.Millenium.Account.Widgets;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Hero.Events.HeroNameCustomization;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableRenameHandler : ConsumableHandler
    {
        #region Private members

        [SerializeField]
        private AssetReference _renameDialog;
        [SerializeField]
        private ConsumableType _renameType;

        #endregion

        #region Public properties

        /// <summary>
        /// Serialized rather than fixed, so each instance of this component serves whichever
        /// consumable type it is set to in the inspector.
        /// </summary>
        public override ConsumableType Type { get { return _renameType; } }

        #endregion

        #region ConsumableHandler implementation

        /// <summary>
        /// Nothing is charged or consumed here; only the dialog opens, with BuyAndUse true.
        /// </summary>
        public override void BuyAndUseConsumable(int consumableId, int amount, bool shouldTryForHardCurrency = true)
        {
            ShowRenameDialog(consumableId, true);
        }

        public override void UseConsumableFromInventory(int consumableId, int amount)
        {
            ShowRenameDialog(consumableId, false);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Both entry points end here: the dialog gets only the id and the flag, and any later
        /// purchase is for a quantity of 1.
        /// </summary>
        private void ShowRenameDialog(int consumableId, bool buyAndUse)
        {
            var parameters = new PlayerRenameDialogParameters
            {
                ConsumableId = consumableId,
                BuyAndUse = buyAndUse
            };

            EventsManager.SendEvent(new OpenDialog().Set(_renameDialog.AssetName, parameters, false));
        }

        /// <summary>
        /// With buyAndUse false the request is sent at once as an inventory use; otherwise it
        /// becomes the callback of a one-item BuyAndUseConsumable hard-currency action, so it is
        /// sent only if that action invokes it.
        /// </summary>
        public void RenamePlayer(int consumableId, string changedName, bool buyAndUse)
        {
            if (!buyAndUse)
            {
                SendPlayerChangedNameEvent(consumableId, changedName, false);
            }
            else
            {
                Systems.Get<CurrencySystem>().TryHardCurrencyAction(consumableId, 1, () => SendPlayerChangedNameEvent(consumableId, changedName, true), HardCurrencyActionType.BuyAndUseConsumable);
            }
        }

        private void SendPlayerChangedNameEvent(int consumableId, string changedName, bool buyAndUse)
        {
            var eventData = new ChangePlayerNameRequestEvent
            {
                ConsumableWodId = consumableId,
                NewName = changedName,
                BuyAndUse = buyAndUse,
            };

            EventsManager.SendEvent(eventData);
        }

        /// <summary>
        /// Same routing as RenamePlayer, but the hero request event uses its own field names (Name,
        /// PurchaseAndUse).
        /// </summary>
        public void RenameHero(int consumableId, string changedName, bool buyAndUse)
        {
            if (!buyAndUse)
            {
                SendHeroChangedNameEvent(consumableId, changedName, false);
            }
            else
            {
                Systems.Get<CurrencySystem>().TryHardCurrencyAction(consumableId, 1, () => SendHeroChangedNameEvent(consumableId, changedName, true), HardCurrencyActionType.BuyAndUseConsumable);
            }
        }

        private void SendHeroChangedNameEvent(int consumableId, string changedName, bool buyAndUse)
        {
            var eventData = new HeroNameCustomizationRequestEvent
            {
                ConsumableId = consumableId,
                Name = changedName,
                PurchaseAndUse = buyAndUse,
            };

            EventsManager.SendEvent(eventData);
        }

        #endregion
    }
}
