/*
 * Recalls a march from a base, passing a consumable id and a purchase-and-use flag to the server.
 * On success it raises three events in order: the march tagged Recalled, the updated stats, and
 * the remaining consumable for the inventory. On error it shows a dialog, then throws a
 * CommandException.
 */
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class RecallMarchCommand : ClientServerCommand<RecallMarchRequest, RecallMarchResponse>
    {
        public RecallMarchCommand(long baseId, long marchId, int consumableWodId, bool purchaseAndUse)
            : base((int)CommandId.RecallMarch)
        {
            Request.BaseId = baseId;
            Request.MarchId = marchId;
            Request.ConsumableWodId = consumableWodId;
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(RecallMarchResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, MarchUpdateReason.Recalled));
                // StatList arrives in protobuf form and is converted with ToValueStatList before
                // being raised, so stat listeners receive the value form.
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // RemainingConsumable is passed on as the server sent it.
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.RemainingConsumable));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException();
        }
    }
}
