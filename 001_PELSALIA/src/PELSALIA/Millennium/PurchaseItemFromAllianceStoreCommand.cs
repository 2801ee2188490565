/*
 * Buys an amount of a consumable from an alliance store, identified by WodId. On success it
 * refreshes the store items and the player's inventory, updates the loyalty points stat and shows
 * a purchase notification. The notification's amount and item come from the request, with the name
 * localized from the consumable's title key. An error reply opens the error dialog and throws a
 * CommandException.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance.Catalog;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Alliance;
using ElroRia.Millennium.Stats;

namespace PELSALIA.Millennium
{
    public class PurchaseItemFromAllianceStoreCommand : ClientServerCommand<PurchaseItemFromAllianceStoreRequest, PurchaseItemFromAllianceStoreResponse>
    {
        public PurchaseItemFromAllianceStoreCommand(long allianceId, int consumableWodId, int amount) :
            base(((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_PURCHASE_ITEM_FROM_ALLIANCE_STORE_REQ))
        {
            Request.AllianceId = allianceId;
            // ProcessResponse reads this Quantity back for the notification. Buying amount 2 shows
            // 2 beside the item's localized name.
            Request.Item = new Quantity {WodId = consumableWodId, Amount = amount};
        }

        public override void ProcessResponse(PurchaseItemFromAllianceStoreResponse response)
        {
            if (response.Error == null)
            {
                var addedAmount = Request.Item.Amount;
                var consumableKey = Systems.Get<ConsumablesSystem>().GetTitle(Request.Item.WodId);
                var consumableIcon = Systems.Get<ConsumablesSystem>().GetCoreIcon(Request.Item.WodId);
                var consumableName = Systems.Get<LocalizationSystem>().Text(consumableKey);
                var allianceSystem = Systems.Get<AllianceSystem>();
                EventsManager.SendEvent(new ServerAllianceStoreUpdatedEvent().Set(response.UpdatedAllianceStoreItems));
                // Unlike the catalog purchase, this command updates the inventory instead of the
                // catalog.
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.InventoryList));
                // The one loyalty points stat is put in a single-item list so it can go through
                // ToValueStatList and the shared stats event.
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>{response.LoyaltyPointsStat}.ToValueStatList()));
                // Uses the same notification id as the catalog purchase, so both purchases look
                // the same to the player.
                EventsManager.SendEvent(new NotificationEvent(consumableIcon.ToString(), allianceSystem.NotificationAllianceItemPurchased.Id, addedAmount, consumableName));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
