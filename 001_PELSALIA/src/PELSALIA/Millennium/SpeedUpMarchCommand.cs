/*
 * Asks the server to speed up a march by using a consumable. The consumable can be bought first if
 * purchaseAndUse is set. On success it publishes the updated march tagged MarchSpedUp, a stats
 * update and the current inventory. Unlike the send commands, it takes plain ids instead of
 * ISendMarchData and keeps no state. On an error it opens a dialog and throws CommandException
 * instead of calling MarchHelper.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using PELSALIA.Millennium.Network;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SpeedUpMarchCommand : ClientServerCommand<SpeedUpMarchRequest, SpeedUpMarchResponse>
    {
        public SpeedUpMarchCommand(long baseId, long marchId, int consumableWodId, bool purchaseAndUse)
            : base(61)
        {
            Request.BaseId = baseId;
            Request.MarchId = marchId;
            Request.ConsumableWodId = consumableWodId;
            // When this is set, the request asks for the consumable to be bought and used in a
            // single call.
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(SpeedUpMarchResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerAddMarchEvent().Set(response.March, Com.Elroria.Millennium.Protobuf.Marches.MarchUpdateReason.MarchSpedUp));
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // The inventory is republished because the consumable is spent.
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.CurrentInventory));
            }
            else
            {
                // The dialog opens before the throw, so the error is shown even though the
                // exception stops processing.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
