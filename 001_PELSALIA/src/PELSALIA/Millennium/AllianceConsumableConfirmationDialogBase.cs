/*
 * Base for alliance dialogs whose confirmation uses a consumable item. If the player holds one,
 * the affirmative button uses it; otherwise it becomes a buy button showing the price.
 * InitializeData resolves the item's localized name, swaps the action bar's affirmative button,
 * picks the have or lack message, and spawns the label after base setup. When no item is held,
 * purchases go through the currency system. With no item id configured, the purchase is a plain
 * hard-currency cost; with one, it buys and uses one unit.
 */
using System;
using ElroRia.Millenium.GameResources;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class AllianceConsumableConfirmationDialogBase<T> : DialogWidget<T> 
        where T : AllianceConsumableConfirmationDialogParameters, new()
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Content;

        [SerializeField]
        protected DefaultButtonParameters _buyButtonParameters;

        /// <summary>
        /// This field is not serialized. It keeps the action bar's original affirmative button so
        /// that button can be restored when a later model holds the consumable.
        /// </summary>
        protected DefaultButtonParameters _useButtonParameters;

        [SerializeField]
        protected LocalizationKey _hasConsumableLocaKey;

        [SerializeField]
        protected LocalizationKey _noConsumableLocaKey;

        [SerializeField]
        protected WodIdAsset _consumableId;

        protected override IPromise InitializeData()
        {
            // With no item id configured, both names stay empty and the message key is formatted
            // without arguments.
            string itemName = _consumableId != null
                ? Systems.Get<ConsumablesSystem>().GetName(_consumableId.Id)
                : string.Empty;
            string translatedItemName = _consumableId != null
                ? Systems.Get<LocalizationSystem>().Text(itemName)
                : string.Empty;
            
            // This runs before base.InitializeData, which Sequence calls later, so base setup sees
            // the swapped button parameters.
            SetActionButton();

            // Example: HasConsumable true selects the have key, so the message names the held
            // item; false selects the lack key.
            LocalizationKey localeKey = Model.HasConsumable ? _hasConsumableLocaKey : _noConsumableLocaKey;
            Content.Parameters.LocalizedText = _consumableId != null
                ? localeKey.Text(translatedItemName)
                : localeKey.Text();

            // Sequence calls these factories one after the other, so the label is spawned only
            // after base initialization has been started.
            return Promise.Sequence(() => base.InitializeData(), () => SpawnContentInLayout(Content, Content.Parameters));
        }

        private void SetActionButton()
        {
            // The original button is captured only on the first call. Without this guard, a second
            // initialization would capture the buy button and never restore the use button.
            if (_useButtonParameters == null)
            {
                _useButtonParameters = ActionBar.Parameters.Affirmative;
            }

            if (!Model.HasConsumable)
            {
                ActionBar.Parameters.Affirmative = _buyButtonParameters;
                // The price is written onto the shared serialized buy button parameters, so a
                // price of 50 shows "50" inline.
                ActionBar.Parameters.Affirmative.OptionalInlineText = Model.ConsumablePrice.ToString();

                if (_consumableId == null)
                {
                    // With no item id, the price is charged directly. Model.Affirmative is handed
                    // to the currency system as its callback rather than called here.
                    ActionBar.Parameters.Affirmative.Action = () =>
                    {
                        Systems.Get<CurrencySystem>().TryHardCurrencyActionWithCost(
                            Model.ConsumablePrice, Model.Affirmative
                            , HardCurrencyActionType.None);
                    };
                }
                else
                {
                    // With an item id, one unit of that item is requested using the buy-and-use
                    // action type, and Model.Affirmative is again the callback.
                    ActionBar.Parameters.Affirmative.Action = () =>
                    {
                        Systems.Get<CurrencySystem>().TryHardCurrencyAction(
                            _consumableId.Id, 1, Model.Affirmative,
                            HardCurrencyActionType.BuyAndUseConsumable);
                    };
                }
            }
            else
            {
                ActionBar.Parameters.Affirmative = _useButtonParameters;
            }
        }

        /// <summary>
        /// Handles the affirmative for the buy case along the same two paths as the button actions
        /// above; the held-item case uses the inherited handling.
        /// </summary>
        protected override void OnAffirmative()
        {
            if (!Model.HasConsumable)
            {
                if (_consumableId == null)
                {
                    Systems.Get<CurrencySystem>().TryHardCurrencyActionWithCost(
                        Model.ConsumablePrice, Model.Affirmative
                        , HardCurrencyActionType.None);
                }
                else
                {
                    Systems.Get<CurrencySystem>().TryHardCurrencyAction(
                        _consumableId.Id, 1, Model.Affirmative,
                        HardCurrencyActionType.BuyAndUseConsumable);
                }

                // The dialog closes right after the request is handed to the currency system.
                Close();
            }
            else
            {
                base.OnAffirmative();
            }
        }
    }
}
