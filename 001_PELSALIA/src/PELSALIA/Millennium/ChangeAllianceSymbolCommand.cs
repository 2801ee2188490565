using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System;
using ElroRia.Millennium.Stats;
using Com.Elroria.Millennium.Protobuf.Alliance.General;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Changes the alliance symbol by spending a consumable, or buying and using it when
    /// purchaseAndUse is set.
    /// </summary>
    public class ChangeAllianceSymbolCommand : ClientServerCommand<ChangeAllianceSymbolRequest, ChangeAllianceSymbolResponse>
    {
        public ChangeAllianceSymbolCommand(long allianceId, int consumableWodId, int newSymbolWodId, bool purchaseAndUse) : base((int)MessageId.NETWORK_RPC_CHANGE_ALLIANCE_SYMBOL) // 139
        {
            Request.AllianceId = allianceId;
            Request.ConsumableWodId = consumableWodId;
            Request.NewSymbolWodId = newSymbolWodId;
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(ChangeAllianceSymbolResponse response)
        {
            if (response.Error == null)
            {
                // Inventory and stats are pushed before the alliance events because the symbol
                // change consumes an item.
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.RemainingConsumable));
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
                EventsManager.SendEvent(new ServerChangedAlliancePropertiesEvent().Set(response.Alliance));
            }
            else
            {
                // Any server error opens a dialog and then throws, so the caller's flow stops
                // after the user is told.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("ChangeAllianceSymbolCommand is too complex to mock");
        }
    }
}
