/*
 * Cancels a running crafting task on the server and brings the client in line with the result. On
 * success, the local crafting system first cancels its task. Then the returned stats are broadcast
 * if there are any, the current crafting task is cleared by sending a null task, and the material
 * inventory from the response is published. A failure throws a CommandException without opening a
 * dialog.
 */
using Com.Elroria.Millennium.Protobuf.Equipment;
using Com.Elroria.Millennium.Protobuf.Player;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class CraftingCancelTaskCommand : ClientServerCommand<ManufactureEquipmentCancelRequest,
        ManufactureEquipmentCancelResponse>
    {
        public CraftingCancelTaskCommand(CraftingCancelTaskRequestEvent eventData) : base((int)GameCommands.CraftingCancelTask)
        {
            Request.TaskId = eventData.TaskId;
        }

        public override void ProcessResponse(ManufactureEquipmentCancelResponse response)
        {
            if (response.Error == null)
            {
                // Update current crafting status
                var crafting = Systems.Get<PELSALIA.Millennium.Crafting.CraftingSystem>();
                crafting.CancelCraftingTask();

                // Update resources
                if (response.StatList != null && response.StatList.Count > 0)
                {
                    EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                }

                // Remove task
                EventsManager.SendEvent(new ServerUpdateCraftingTaskEvent().Set(null));

                // Update material inventory
                EventsManager.SendEvent(new ServerCraftingInventoryUpdatedEvent()
                    .Set(InventoryType.ItMaterial, response.MaterialList, null));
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
