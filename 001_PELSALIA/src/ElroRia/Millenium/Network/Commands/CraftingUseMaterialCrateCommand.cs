/*
 * Asks the server to open a number of material crates of one consumable id. Success first
 * publishes the updated consumable inventory, then the crate that was used along with the list of
 * awarded materials. The crate is taken from the stored request, not the response. Failure throws
 * a CommandException without showing a dialog.
 */
using Com.Elroria.Millennium.Protobuf.Materials;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class CraftingUseMaterialCrateCommand : ClientServerCommand<ConsumeMaterialCrateRequest,
        ConsumeMaterialCrateResponse>
    {
        public CraftingUseMaterialCrateCommand(CraftingUseMaterialCrateRequestEvent eventData) : base((int)GameCommands.CraftingUseMaterialCrate)
        {
            // The wod id and amount are copied into one Quantity, so the request, and later the
            // success event, carry them as a single value.
            Request.CrateConsumable = new Quantity
            {
                WodId = eventData.ConsumableId,
                Amount = eventData.Amount
            };
        }

        public override void ProcessResponse(ConsumeMaterialCrateResponse response)
        {
            if (response.Error == null)
            {
                // Update consumable inventory
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent()
                    .Set(response.ConsumableInventoryList));

                // Update crate consumable inventory
                EventsManager.SendEvent(new ServerMaterialCrateUsedEvent()
                    .Set(Request.CrateConsumable, response.AwardedMaterialList));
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
