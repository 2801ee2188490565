/*
 * Sends a request to break down one piece of equipment, optionally using a consumable and buying
 * it in the same step. On success it sends up to three events in order: stat changes, inventory
 * changes and the disassembly result with the returned materials. A server error is thrown before
 * any of these events goes out.
 */
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Equipment;
using Com.Elroria.Millennium.Protobuf.Misc;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class DisassembleEquipmentCommand : ClientServerCommand<DisassembleEquipmentRequest, DisassembleEquipmentResponse>
    {
        /// <summary>
        /// The constructor copies the equipment id, the consumable id and the PurchaseAndUse flag
        /// from the request event. ProcessResponse later reads the equipment id and the flag back
        /// from Request.
        /// </summary>
        public DisassembleEquipmentCommand(DisassembleEquipmentRequestEvent eventData) : base((int)GameCommands.DisassembleEquipment)
        {
            Request.EquipmentId = eventData.EquipmentId;
            Request.ConsumableWodId = eventData.ConsumableId;
            Request.PurchaseAndUse = eventData.PurchaseAndUse;
        }

        public override void ProcessResponse(DisassembleEquipmentResponse response)
        {
            // The method throws here first, so none of the event code below runs when the response
            // carries an error.
            if (response.Error != null)
            {
                throw new CommandException(response.Error, MessageId);
            }

            // The stats event is skipped when StatList is null or empty. For example, a response
            // with no stat entries sends no stats event.
            if (response.StatList != null && response.StatList.Count > 0)
            {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            }

            // When PurchaseAndUse is true, no inventory update is sent.
            if (!Request.PurchaseAndUse)
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.ConsumableList));
            
            // Sent on every successful response. It pairs the requested equipment id with the
            // material list the server returned.
            EventsManager.SendEvent(new ServerCraftingEquipmentDisassembledEvent().Set(Request.EquipmentId, response.MaterialList));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
