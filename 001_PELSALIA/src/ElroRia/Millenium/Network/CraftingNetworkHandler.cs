/*
 * Forwards crafting and hero-equipment events to the server, mostly by handing the whole event
 * object to the matching command constructor rather than copying fields. Fuse, disassemble,
 * time-skip and manufacture requests chain OnCraftingDataUpdated after their command's promise,
 * while crate use, equipping and task cancellation just send. Inventory cheats are filtered by
 * inventory type, so this handler forwards only crafting materials and equipment. Listeners are
 * registered in AddListeners and all removed at once in RemoveListeners.
 */
using PELSALIA.Millennium;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network
{
    public class CraftingNetworkHandler : NetworkHandler
    {
        public override void AddListeners()
        {
            // LoginSuccessEvent is subscribed with a handler that sends nothing, so login triggers
            // no crafting request from here.
            this.Listeners().Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                            .Add<InventoryCheatEvent>(OnInventoryCheatEvent)
                            .Add<ManufactureEquipmentEvent>(OnManufactureEquipmentEvent)
                            .Add<CraftingTimeSkipRequestEvent>(OnCraftingTimeSkipRequestEvent)
                            .Add<CraftingCancelTaskRequestEvent>(OnCraftingCancelTaskRequestEvent)
                            .Add<HeroEquipItemRequestEvent>(OnHeroEquipItemRequestEvent)
                            .Add<CraftingUseMaterialCrateRequestEvent>(OnCraftingUseMaterialCrateRequestEvent)
                            .Add<DisassembleEquipmentRequestEvent>(OnDisassembleEquipmentRequestEvent)
                            .Add<CraftingFuseMaterialRequestEvent>(OnCraftingFuseMaterialRequestEvent)
                            .Add<CraftingUseEquipmentCrateRequestEvent>(OnCraftingUseEquipmentCrateRequestEvent);
        }

        private void OnCraftingFuseMaterialRequestEvent(CraftingFuseMaterialRequestEvent eventData)
        {
            // The continuation runs only once the fuse command's promise resolves; the same
            // pattern follows disassembly, time skips and manufacturing.
            SendCommand(new CraftingFuseMaterialCommand(eventData)).Then(OnCraftingDataUpdated);
        }

        private void OnDisassembleEquipmentRequestEvent(DisassembleEquipmentRequestEvent eventData)
        {
            SendCommand(new DisassembleEquipmentCommand(eventData)).Then(OnCraftingDataUpdated);
        }
        private void OnCraftingUseMaterialCrateRequestEvent(CraftingUseMaterialCrateRequestEvent eventData)
        {
            // Unlike fusing or disassembling, crate use adds no continuation to the promise.
            SendCommand(new CraftingUseMaterialCrateCommand(eventData));
        }

        private void OnHeroEquipItemRequestEvent(HeroEquipItemRequestEvent eventData)
        {
            SendCommand(new HeroEquipItemCommand(eventData));
        }

        private void OnCraftingCancelTaskRequestEvent(CraftingCancelTaskRequestEvent eventData)
        {
            SendCommand(new CraftingCancelTaskCommand(eventData));
        }

        private void OnCraftingTimeSkipRequestEvent(CraftingTimeSkipRequestEvent eventData)
        {
            SendCommand(new CraftingTimeSkipCommand(eventData)).Then(OnCraftingDataUpdated);
        }

        private void OnManufactureEquipmentEvent(ManufactureEquipmentEvent eventData)
        {
            SendCommand(new ManufactureEquipmentCommand(eventData)).Then(OnCraftingDataUpdated);
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
        }

        public override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }
        
        private void OnInventoryCheatEvent(InventoryCheatEvent eventData)
        {
            // Accepts two inventory types; _CONSUMABLE is left to ConsumablesNetworkHandler, which
            // subscribes to the same event, so a given type is forwarded by at most one of the two
            // handlers.
            if(eventData.InventoryType == Com.Elroria.Millennium.Protobuf.Player.InventoryType.CRAFTING_MATERIALS ||
                eventData.InventoryType == Com.Elroria.Millennium.Protobuf.Player.InventoryType.EQUIPMENT)
            {
                SendCommand(new InventoryCheatCommand(eventData));
            }
        }
        
        private void OnCraftingDataUpdated()
        {
        }

        private void OnCraftingUseEquipmentCrateRequestEvent(CraftingUseEquipmentCrateRequestEvent eventData)
        {
            // Equipment crates follow the material-crate pattern: the event goes into the command
            // unchanged and no continuation is attached.
            SendCommand(new CraftingUseEquipmentCrateCommand(eventData));
        }

    }
}
