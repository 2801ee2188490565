/*
 * Sends a cheat request that either clears or fills one inventory type, then forwards the server's
 * updated lists. The constructor copies only the list that matches the type: consumable and
 * material use InventoryList, and equipment uses EquipmentList. A clear request carries no list
 * and no add option. ProcessResponse sends consumable results to the inventory event and material
 * or equipment results to the crafting inventory event; an error reply raises neither an event nor
 * an exception.
 */
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public sealed class InventoryCheatCommand : ClientServerCommand<InventoryCheatRequest, InventoryCheatResponse> {
		public InventoryCheatCommand(InventoryCheatEvent eventData) : base((int)GameCommands.InventoryCheat) {
			Request.Type = eventData.InventoryType;
			if (!eventData.ClearInventory) {
				Request.InventoryAddOption = eventData.InventoryAddOption;
				if (eventData.InventoryType == InventoryType.CONSUMABLE || eventData.InventoryType == InventoryType.MATERIAL) {
					Request.InventoryList = eventData.Inventory;
				}
				else if (eventData.InventoryType == InventoryType.EQUIPMENT) {
					Request.EquipmentList = eventData.Equipment;
				} 
			}
		}

		public override void ProcessResponse(InventoryCheatResponse response) {
			if (response.Error == null) {
				if (Request.Type == InventoryType.CONSUMABLE) {
					EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Events.ServerInventoryUpdatedEvent().Set(response.ConsumableList));
				}
				else if (Request.Type == InventoryType.MATERIAL || Request.Type == InventoryType.EQUIPMENT) {
					EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Events.ServerCraftingInventoryUpdatedEvent().Set(Request.Type, response.MaterialList, response.EquipmentList));
				}			
			}
		}

		public override void ProcessMockResponse() {
		}
	}
}
