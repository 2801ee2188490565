/*
 * Asks the server to open a number of equipment crates of one consumable id. On success it
 * publishes the remaining consumable inventory, then the crate that was used together with the
 * equipment it awarded. On failure it raises an OpenErrorDialog event with the error code and
 * returns normally, so callers see no exception.
 */
using Com.Elroria.Millennium.Protobuf.Materials;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    public sealed class CraftingUseEquipmentCrateCommand : ClientServerCommand<ConsumeEquipmentCrateRequest,
        ConsumeEquipmentCrateResponse>
    {
        public CraftingUseEquipmentCrateCommand(CraftingUseEquipmentCrateRequestEvent eventData) : base((int)GameCommands.CraftingUseEquipmentCrate)
        {
            // The crate Quantity stays on the request and is sent again in the success event, so
            // listeners learn which crate was opened and how many.
            Request.CrateConsumable = new Quantity
            {   WodId = eventData.ConsumableId,
                Amount = eventData.Amount
            };
        }

        public override void ProcessResponse(ConsumeEquipmentCrateResponse response)
        {
            if (response.Error == null)
            {
                // Update consumable inventory
                EventsManager.SendEvent(
                    new ServerInventoryUpdatedEvent().Set(response.ConsumableInventory));

                // Update
                EventsManager.SendEvent(new ServerEquipmentCrateUsedEvent()
                    .Set(Request.CrateConsumable, response.AwardedEquipment));
            }
            else
            {
                EventsManager.SendEvent(new OpenErrorDialog(response.Error.Code));
            }
        }

            public override void ProcessMockResponse()
        {
        }
    }
}
