/*
 * Starts making a piece of equipment at a given level with chosen materials, either instantly or
 * as a crafting task. On success it sends events for stats (when any changed), the crafting task
 * and the crafting-material inventory, and for the new equipment when the server returns one. A
 * server error is thrown as a CommandException.
 */
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Equipment;
using Com.Elroria.Millennium.Protobuf.Misc;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class ManufactureEquipmentCommand : ClientServerCommand<ManufactureEquipmentRequest, ManufactureEquipmentResponse>
    {
        /// <summary>
        /// The equipment level id, the instant flag and the material id list are copied from the
        /// request event.
        /// </summary>
        public ManufactureEquipmentCommand(ManufactureEquipmentEvent eventData) : base((int)GameCommands.ManufactureEquipment)
        {
            Request.EquipmentLevelWodId = eventData.EquipmentLevelId;
            Request.InstantManufacturing = eventData.IsInstant;
            Request.MaterialIdList = eventData.Materials;
        }

        public override void ProcessResponse(ManufactureEquipmentResponse response)
        {
            if (response.Error == null)
            {
                // The stats event is skipped when StatList is null or empty.
                if (response.StatList != null && response.StatList.Count > 0)
                {
                    EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                }
				
                // The task event and the material update are sent on every success, in this order.
                EventsManager.SendEvent(new ServerUpdateCraftingTaskEvent().Set(response.Task));
                // The inventory type is fixed to Craftingmaterial, and the third argument is
                // passed as null.
                EventsManager.SendEvent(new ServerCraftingInventoryUpdatedEvent().Set(InventoryType.Craftingmaterial, response.MaterialList, null));
                
				// Equipment is sent only when the response includes it. When it is null, no
				// add-equipment event is raised.
				if(response.Equipment != null)
					EventsManager.SendEvent(new ServerAddInstantEquipmentEvent().Set(response.Equipment));
            }
            else
            {
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
