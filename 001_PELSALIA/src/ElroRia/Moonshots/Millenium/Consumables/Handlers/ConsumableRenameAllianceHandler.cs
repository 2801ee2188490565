/*
 * Handles alliance rename consumables: using one from the inventory only opens the name and tag
 * screen, and the actual change is sent later through UseAllianceRenameConsumable. Whether the
 * consumable is usable, and which inventory warning is shown, both depend on the player's alliance
 * membership and on the rank right to change name and tag.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Alliance;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    /// <summary>
    /// Handler class for changing Alliance name and Tag. 
    /// 
    /// Client will not be able to create such consumables so it needs to be reworked if we want to create handlers for server generated consumables.
    /// </summary>
    public class ConsumableRenameAllianceHandler : ConsumableHandler
    {
        [SerializeField] AssetReference _changeAllianceNameTagScreen;
        [SerializeField] LocalizationKey _allianceWarningUseConsumableLocId;

        public override ConsumableType Type => ConsumableType.RenameAlliance;

        public override void UseConsumableFromInventory(int consumableId, int amount)
        {
            EventsManager.SendEvent(new OpenScreen().Set(_changeAllianceNameTagScreen.AssetName));
        }

        public void UseAllianceRenameConsumable(long allianceId, string allianceName = "", string allinaceTag = "")
        {
            // An owned consumable is preferred; the first one is sent with the last flag set to
            // false, and the method then returns so no second event follows.
            var reservedConsumableWodIds = Systems.Get<InventorySystem>().GetAvailableConsumablesOfType(ConsumableType.RenameAlliance);
            if (reservedConsumableWodIds != null && reservedConsumableWodIds.Count > 0)
            {
                EventsManager.SendEvent(new ChangeNameTagAllianceEvent().Set(allianceId, reservedConsumableWodIds[0].Id, allianceName, allinaceTag, false));
                return;
            }

            // Without an owned one, the first consumable definition of this type is sent with the
            // flag set to true; if neither list has entries, no event is sent.
            var consumablesWodIds = ConsumablesSystem.GetConsumableListOfType(ConsumableType.RenameAlliance);
            if (consumablesWodIds != null && consumablesWodIds.Count > 0)
            {
                EventsManager.SendEvent(new ChangeNameTagAllianceEvent().Set(allianceId, consumablesWodIds[0].Id, allianceName, allinaceTag, true));
            }
        }

        /// <summary>
        /// Null when the player's rank allows changing name and tag, otherwise the serialized
        /// warning key.
        /// </summary>
        public override LocalizationKey GetUseFromInventoryWarningLocId() => Systems.Get<AllianceSystem>().AllianceRightsRankHandler.CanChangeAllianceNameAndTag() 
            ? null: _allianceWarningUseConsumableLocId;

        public override bool IsUsableInInventory(int consumableId)
        {
            var alliance = Systems.Get<AllianceSystem>();
            var playerHasRights = Systems.Get<AllianceSystem>().AllianceRightsRankHandler.CanChangeAllianceNameAndTag();
            // All three conditions must hold: alliance membership, the rank right, and the wod's
            // ActivableInInventory flag checked by the base.
            return alliance.IsPlayerInAlliance() 
                && playerHasRights
                && base.IsUsableInInventory(consumableId);
        }
    }
}
