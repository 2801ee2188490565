/*
 * Queries the player's inventory and splits the reply into consumable, crafting task and crafting
 * inventory events. Request.Type decides which events go out. The constructor sets it to NONE,
 * meaning everything, so all three events are sent and the crafting inventory is tagged
 * InventoryType.All. A consumable, equipment or material type sends only the matching subset.
 * Errors are logged and thrown without an error dialog.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public sealed class UpdatePlayerInventoryCommand : ClientServerCommand<PlayerInventoryQueryRequest, PlayerInventoryQueryResponse>
	{
		public UpdatePlayerInventoryCommand() : base((int)GameCommands.UpdatePlayerInventory)
		{
			this.Request.Type = InventoryType.NONE;
		}

		public override void ProcessResponse(PlayerInventoryQueryResponse response)
		{
			if (response.Error == null)
			{
				// NONE becomes InventoryType.All for the crafting event, so listeners get
				// materials and equipment together.
				if (Request.Type == InventoryType.NONE)
				{
					EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Events.ServerInventoryUpdatedEvent().Set(response.ConsumableList));
					EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Events.ServerUpdateCraftingTaskEvent().Set(response.ManufacturingTask));
					EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Events.ServerCraftingInventoryUpdatedEvent().Set(InventoryType.All, response.MaterialList, response.EquipmentList));
				}
				else if (Request.Type == InventoryType.CONSUMABLE)
				{
					EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Events.ServerInventoryUpdatedEvent().Set(response.ConsumableList));
				}
				else if (Request.Type == InventoryType.EQUIPMENT || Request.Type == InventoryType.MATERIAL)
				{
					// For equipment or material, the crafting task is refreshed first, then the
					// crafting inventory.
					EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Events.ServerUpdateCraftingTaskEvent().Set(response.ManufacturingTask));
					EventsManager.SendEvent(new ElroRia.Moonshots.Millenium.Events.ServerCraftingInventoryUpdatedEvent().Set(Request.Type, response.MaterialList, response.EquipmentList));
				}
			}
			else
			{
				Debug.LogWarning("UpdatePlayerInventoryCommand: ProcessResponse for player " + response.Error.Code);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse()
		{
			// Builds a fake inventory: each known consumable is included with a one-in-two chance,
			// because Random.Range(0, 2) yields 0 or 1. Included items get an amount from 1 to
			// 199, since the int overload excludes its upper bound.
			List<Quantity> list = new List<Quantity>();
			ConsumablesMetadata consumablesMetadata = Systems.Get<ConsumablesSystem>().ConsumablesMetadata;
			for (int i = 0; i < consumablesMetadata.Consumables.Length; i++)
			{
				if(Random.Range(0, 2) == 1)
				{
					list.Add(new Quantity() { WodId = consumablesMetadata.Consumables[i].Id, Amount = Random.Range(1, 200) });
				}
			}

			// Only ConsumableList is set, yet the NONE branch still sends the crafting events
			// using whatever the other fields hold by default.
			PlayerInventoryQueryResponse response = new PlayerInventoryQueryResponse()
			{
				ConsumableList = list
			};
			ProcessResponse(response);
		}
	}
}
