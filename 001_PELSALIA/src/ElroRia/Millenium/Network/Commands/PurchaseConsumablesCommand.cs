/*
 * Buys a given amount of one consumable. On success it broadcasts the new inventory and stats and
 * posts a purchase notification. The request always holds exactly one Quantity, which
 * ProcessResponse reads back at index 0 for the amount, icon and title. Errors open the error
 * dialog and throw, and the mock response runs the same success path with empty lists.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Events;
using Com.Elroria.Millennium.Protobuf;


namespace ElroRia.Millenium.Network.Commands
{
	public sealed class PurchaseConsumablesCommand :
		ClientServerCommand<PurchaseConsumablesRequest, PurchaseConsumablesResponse>
	{
		public PurchaseConsumablesCommand(int consumableWodId, int amount) : base((int)GameCommands.PurchaseConsumables)
		{
			this.Request.InventoryList = new List<Quantity>();
			this.Request.InventoryList.Add(new Quantity()
			{
				WodId = consumableWodId,
				Amount = amount
			});
		}

		public override void ProcessResponse(PurchaseConsumablesResponse response)
		{
			if (response.Error == null)
			{
				// Taken from the request, not the response, so buying 5 shows 5 in the
				// notification whatever the inventory now holds.
				long amount = Request.InventoryList[0].Amount;
				
				EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.InventoryList));
				EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
				
				ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
				// When ConsumablesSystem evaluates false only the notification is skipped; the
				// inventory and stat events have already been sent.
				if (consumablesSystem)
				{
					string icon = consumablesSystem.GetCoreIcon(Request.InventoryList[0].WodId);
					string title = consumablesSystem.GetTitle(Request.InventoryList[0].WodId);
					string localizedTitle = Systems.Get<LocalizationSystem>().Text(title);
					
					EventsManager.SendEvent(new NotificationEvent(icon, consumablesSystem.NotificationConsumableItemPurchase.Id, amount, localizedTitle));
				}
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse()
		{
			// Empty lists and a null error drive ProcessResponse down the success branch, which
			// still posts a notification for the requested consumable.
			PurchaseConsumablesResponse response = new PurchaseConsumablesResponse()
			{
				StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>(),
				InventoryList = new List<Quantity>(),
				Error = null
			};
			ProcessResponse(response);
		}
	}
}
