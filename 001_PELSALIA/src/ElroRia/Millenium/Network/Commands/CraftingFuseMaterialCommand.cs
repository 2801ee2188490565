/*
 * Asks the server to fuse materials of one type, giving the material wod id and the materials to
 * spend. On success it reports both the source and the resulting material wod ids, then publishes
 * the material inventory returned by the server. Failure throws a CommandException and shows no
 * dialog.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Materials;
using Com.Elroria.Millennium.Protobuf.Player;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class CraftingFuseMaterialCommand : ClientServerCommand<FuseMaterialRequest,
        FuseMaterialResponse>
    {
        public CraftingFuseMaterialCommand(CraftingFuseMaterialRequestEvent eventData) : base((int)GameCommands.CraftingFuseMaterial)
        {
            // ProcessResponse reads this wod id back from Request to name the source material,
            // because the response only carries the new wod id.
            Request.MaterialWodId = eventData.MaterialId;
            Request.MaterialsToFuse = eventData.MaterialsToUse;
        }

        public override void ProcessResponse(FuseMaterialResponse response)
        {
            if (response.Error == null)
            {
                // Update material inventory
                EventsManager.SendEvent(new ServerFusedMaterialEvent()
                .Set(Request.MaterialWodId, response.NewMaterialWodId)); 

                // Update material inventory
                EventsManager.SendEvent(new ServerCraftingInventoryUpdatedEvent()
                    .Set(InventoryType.ItMaterial, response.MaterialInventory, null));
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
