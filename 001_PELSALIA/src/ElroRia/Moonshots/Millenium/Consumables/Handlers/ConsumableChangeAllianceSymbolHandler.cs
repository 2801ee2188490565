/*
 * Handles the change alliance symbol consumable. Using it from the inventory only opens a symbol
 * picker; the actual change is sent later through UseChangeAllianceSymbolConsumable. That method
 * prefers a consumable the player owns, and otherwise falls back to the first store entry of this
 * type and flags the event as a purchase. Both usability and the warning key depend on the rank
 * right to change the symbol.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableChangeAllianceSymbolHandler : ConsumableHandler
    {
        #region Attributes
            [UnityEngine.SerializeField]
            private AssetReference _chooseAllianceSymbolScreen;

            [UnityEngine.SerializeField]
            private LocalizationKey _allianceWarningUseConsumableLocId;
        #endregion

        public override ConsumableType Type
        {
            get { return ConsumableType.ChangeAllianceSymbol; }
        }

        #region public Methods
            /// <summary>
            /// Both arguments are ignored. The method only opens the screen, so no consumable is
            /// spent at this point.
            /// </summary>
            public override void UseConsumableFromInventory(int consumableId, int amount)
            {
                // Open screen to choose the symbol
                EventsManager.SendEvent(new OpenScreen().Set(_chooseAllianceSymbolScreen.AssetName));
            }

            public override LocalizationKey GetUseFromInventoryWarningLocId()
            {
                AllianceSystem allianceSystem = Systems.Get<AllianceSystem>();

                // A null key means no warning. The warning key is returned only when the player
                // lacks the right to change the symbol.
                return allianceSystem.AllianceRightsRankHandler.CanChangeAllianceSymbol() ? null : _allianceWarningUseConsumableLocId;
            }

            public void UseChangeAllianceSymbolConsumable(long allianceId, int symbolWodId)
            {
                List<ValueStat> consumablesOnInventory = Systems.Get<InventorySystem>().GetAvailableConsumablesOfType(ConsumableType.ChangeAllianceSymbol);
                // Check first if we have consumables on the inventory
                if (consumablesOnInventory != null && consumablesOnInventory.Count > 0)
                {
                    // This uses the first owned entry's id, and the final flag is false, meaning
                    // no purchase.
                    EventsManager.SendEvent(new ChangeAllianceSymbolEvent().Set(allianceId, symbolWodId, consumablesOnInventory[0].Id, false));
                }
                else
                {
                    // This branch is reached when the inventory list is null or empty. If the
                    // store list is also null or empty, no event is sent and the call does
                    // nothing.
                    List<ConsumableWod> consumablesOnStore = ConsumablesSystem.GetConsumableListOfType(ConsumableType.ChangeAllianceSymbol);
                    if (consumablesOnStore != null && consumablesOnStore.Count > 0)
                    {
                        EventsManager.SendEvent(new ChangeAllianceSymbolEvent().Set(allianceId, symbolWodId, consumablesOnStore[0].Id, true));
                    }
                }
            }

            public override bool IsUsableInInventory(int consumableId)
            {
                AllianceSystem allianceSystem = Systems.Get<AllianceSystem>();
                // This check uses the symbol right, the same right that the warning uses.
                bool allianceRightForConsumable = Systems.Get<AllianceSystem>().AllianceRightsRankHandler.CanChangeAllianceSymbol();

                // All three conditions must hold: the player is in an alliance, holds the symbol
                // right, and passes the base usability check.
                return  allianceSystem.IsPlayerInAlliance() && 
                        allianceRightForConsumable && 
                        base.IsUsableInInventory(consumableId);
            }
        #endregion
    }
}
