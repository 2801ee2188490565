/*
 * Asks the server to skip the remaining time of a crafting task. The skip can be paid with
 * consumables, by purchasing and using them, or with hard currency, as flagged in the UI event. On
 * success the client receives, in this order: any changed stats, the updated task, any equipment
 * the server returns, and the item inventory from the response.
 */
using Com.Elroria.Millennium.Protobuf.Equipment;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class CraftingTimeSkipCommand : ClientServerCommand<ManufactureEquipmentTimeSkipRequest,
        ManufactureEquipmentTimeSkipResponse>
    {
        public CraftingTimeSkipCommand(CraftingTimeSkipRequestEvent eventData) : base((int)GameCommands.CraftingTimeSkip)
        {
            Request.TaskId = eventData.TaskId;
            // The consumable list stays null when the event has no consumables dictionary, so the
            // request then carries no list at all. An empty dictionary sends an empty list
            // instead.
            List<Quantity> boosterQuantityList = null;

            // Add consumables
            if (eventData.Consumables != null)
            {
                boosterQuantityList = new List<Quantity>();
                // Each dictionary entry maps a consumable wod id to an amount. For example, an
                // entry 101 → 2 becomes one Quantity with WodId 101 and Amount 2.
                foreach (int key in eventData.Consumables.Keys)
                {
                    boosterQuantityList.Add(new Quantity
                    {
                        WodId = key,
                        Amount = eventData.Consumables[key]
                    });
                }
            }

            Request.ConsumablesToUse = boosterQuantityList;
            Request.PurchaseAndUse = eventData.PurchaseAndUse;
            Request.UseHardCurrency = eventData.UseHardCurrency;
            

        }

        public override void ProcessResponse(ManufactureEquipmentTimeSkipResponse response)
        {
            if (response.Error == null)
            {
                // Update resources
                if (response.StatList != null && response.StatList.Count > 0)
                {
                    EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                }

                // Update Task
                EventsManager.SendEvent(new ServerUpdateCraftingTaskEvent().Set(response.Task));

                // Add equipment
                if (response.Equipment != null)
                {
                    EventsManager.SendEvent(new ServerAddInstantEquipmentEvent()
                    .Set(response.Equipment));
                }

                // Update material inventory
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent()
                    .Set(response.ItemList));
            }
            else
            {
                // Failure throws without opening an error dialog, so the caller has to handle the
                // exception.
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
