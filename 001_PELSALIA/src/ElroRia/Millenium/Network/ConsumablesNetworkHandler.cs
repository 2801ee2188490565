/*
 * Forwards consumable, inventory, buff and alliance-store events to the server as commands.
 * Purchases are routed by store id to the player store or one of the alliance stores. Several
 * actions chain follow-up commands through the returned promises, so buffs, player stats, the base
 * or the world map are refreshed only once the first command has been answered. State is read from
 * ConsumablesSystem, AllianceSystem and WorldMapSystem through Systems.Get at call time rather
 * than cached. Listeners are all added in AddListeners and all removed together.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Consumables.Events;
using ElroRia.Millenium.Alliance;


namespace ElroRia.Millenium.Network
{
    public class ConsumablesNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            this.Listeners().Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                            .Add<PurchaseConsumablesEvent>(OnPurchaseConsumablesEvent)
                            .Add<ActivateConsumablesEvent>(OnActivateConsumablesEvent)
                            .Add<PurchaseAndActivateConsumablesEvent>(OnPurchaseAndActivateConsumablesEvent)
                            .Add<PlayerActiveBuffQueryEvent>(OnPlayerActiveBuffQueryEvent)
                            .Add<PlayerActiveBuffExpiredEvent>(OnPlayerActiveBuffExpiredEvent)
                            .Add<SpeedUpMarchEvent>(OnSpeedUpMarchEvent)
                            .Add<UpdatePlayerInventoryEvent>(OnUpdatePlayerInventoryEvent)
                            .Add<ActivatePeaceShieldEvent>(OnActivatePeaceShieldEvent)
                            .Add<GetAllianceCatalogWishedItemsEvent>(OnGetAllianceCatalogWishedItemsEvent)
                            .Add<RemoveItemFromAllianceWishListEvent>(OnRemoveItemFromAllianceWishListEvent)
                            .Add<GetAllianceStoreItemsEvents>(OnGetAllianceStoreItemsEvent)
                            .Add<ChangeAllianceSymbolEvent>(OnChangeAllianceSymbolEvent)
                            .Add<AddItemToAllianceWishListEvent>(OnAddItemToAllianceWishList)
                            .Add <InventoryCheatEvent>(OnInventoryCheatEvent);
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            // Login only fetches the active buffs; inventory is refreshed separately on
            // UpdatePlayerInventoryEvent.
            SendCommand(new PlayerActiveBuffQueryCommand());
        }

        private void OnUpdatePlayerInventoryEvent(UpdatePlayerInventoryEvent eventData)
        {
            SendCommand(new UpdatePlayerInventoryCommand());
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }
        private void OnSpeedUpMarchEvent(SpeedUpMarchEvent eventData)
        {
            // All four event fields, including the PurchaseAndUse flag, are passed through
            // unchanged; the client checks nothing before sending.
            SendCommand(new SpeedUpMarchCommand(eventData.BaseId, eventData.MarchId, eventData.ConsumableWodId, eventData.PurchaseAndUse));
        }

        /// <summary>
        /// Re-requests world map objects at the map's current coordinates; used as the final step
        /// of the peace-shield chain.
        /// </summary>
        private void SendUpdateWorldMap()
        {
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            worldMapSystem.WorldmapObjectsRequest(worldMapSystem.CurrentCoordinates);
        }
        
        private void OnPurchaseConsumablesEvent(PurchaseConsumablesEvent eventData)
        {
            // Store ids are compared against the ConsumablesSystem ids: the player store uses a
            // plain purchase command, while the two alliance stores also need the alliance id. A
            // store id matching none of the three sends nothing.
            if(eventData.StoreId == Systems.Get<ConsumablesSystem>().PlayerStoreId)
                SendCommand(new PurchaseConsumablesCommand(eventData.ConsumableWodId, eventData.Amount));
            else
            {
                // Falls back to 0 when the player has no alliance, so the alliance commands are
                // still built; for example, a player with no alliance buying from the alliance
                // store sends allianceId 0.
                long allianceId = Systems.Get<AllianceSystem>().PlayerAlliance != null ? Systems.Get<AllianceSystem>().PlayerAlliance.AllianceId : 0;
                if (eventData.StoreId == Systems.Get<ConsumablesSystem>().AllianceCatalogId)
                {
                    SendCommand(new PurchaseItemFromAllianceCatalogCommand(allianceId, eventData.ConsumableWodId, eventData.Amount));
                }
                if(eventData.StoreId == Systems.Get<ConsumablesSystem>().AllianceStoreId)
                {
                    SendCommand(new PurchaseItemFromAllianceStoreCommand(allianceId, eventData.ConsumableWodId, eventData.Amount));
                }
            }
        }

        private void OnActivateConsumablesEvent(ActivateConsumablesEvent eventData)
        {
            // The false flag here and the true flag in the purchase-and-activate handler are the
            // only difference between the two flows; both re-query active buffs after the
            // activation promise resolves.
            SendCommand(new ActivateConsumablesCommand(PlayerProfile, eventData.Consumables, false))
                .Then(()=> 
                {
                    return SendCommand(new PlayerActiveBuffQueryCommand());
                });
        }

        private void OnPurchaseAndActivateConsumablesEvent(PurchaseAndActivateConsumablesEvent eventData)
        {
            SendCommand(new ActivateConsumablesCommand(PlayerProfile, eventData.Consumables, true))
                .Then(() =>
                {
                    return SendCommand(new PlayerActiveBuffQueryCommand());
                });
        }

        private void OnPlayerActiveBuffQueryEvent(PlayerActiveBuffQueryEvent eventData)
        {
            SendCommand(new PlayerActiveBuffQueryCommand());
        }

        private void OnPlayerActiveBuffExpiredEvent(PlayerActiveBuffExpiredEvent eventData)
        {
            // Order matters here: buffs are re-queried first and player stats only after that
            // reply, since the chain waits on each promise.
            SendCommand(new PlayerActiveBuffQueryCommand())
                .Then(() => 
                {
                    return SendCommand(new UpdatePlayerStatsCommand());
                });
        }

        private void OnActivatePeaceShieldEvent(ActivatePeaceShieldEvent eventData)
        {
            // Three-step chain: activate the shield, then reload the base, then refresh the world
            // map; each step starts only after the previous promise resolves.
            SendCommand(new ActivatePeaceShieldCommand(eventData.ConsumableWodId)).Then(() => {
            return SendCommand(new PlayerBaseQueryCommand(PlayerProfile));
            }).Then(SendUpdateWorldMap);
        }

        private void OnGetAllianceStoreItemsEvent(GetAllianceStoreItemsEvents eventData)
        {
            SendCommand(new GetAllianceStoreItemsCommand(eventData.AllianceId));
        }

        private void OnRemoveItemFromAllianceWishListEvent(RemoveItemFromAllianceWishListEvent eventData)
        {
            SendCommand(new RemoveItemFromAllianceWishListCommand(eventData.AllianceId, eventData.ItemWodId));
        }

        private void OnGetAllianceCatalogWishedItemsEvent(GetAllianceCatalogWishedItemsEvent eventData)
        {
            SendCommand(new GetAllianceCatalogWishedItemsCommand(eventData.AllianceId));
        }

        private void OnAddItemToAllianceWishList(AddItemToAllianceWishListEvent eventData)
        {
            SendCommand(new AddItemToAllianceWishListCommand(eventData.AllianceId, eventData.ItemWodId));
        }

        private void OnChangeAllianceSymbolEvent(ChangeAllianceSymbolEvent eventData)
        {
            SendCommand(new ChangeAllianceSymbolCommand(eventData.AllianceId, eventData.ConsumableWodId, eventData.NewSymbolWodId, eventData.PurchaseAndUse));
        }

        private void OnInventoryCheatEvent(InventoryCheatEvent eventData)
        {
            // Only consumable inventory cheats are handled here; crafting materials and equipment
            // go through CraftingNetworkHandler, which listens to the same event, so the two
            // filters keep one event from being sent twice.
            if(eventData.InventoryType == Com.Elroria.Millennium.Protobuf.Player.InventoryType._CONSUMABLE)
            {
                SendCommand(new InventoryCheatCommand(eventData));
            }
        }
    }
}
