/*
 * Renames or re-tags an alliance by spending a consumable item, with an option to buy the item
 * first, and publishes the resulting changes. The constructor fills the request and leaves the
 * name or tag unset when its argument is empty. On success ProcessResponse sends four events:
 * alliance updated, properties changed, stats and remaining inventory. On error it sends a
 * create-alliance error event instead of opening a dialog, then throws.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using Systems = ElroRia.Moonshots.Shared.Systems;
using ElroRia.Millenium.Alliance;
using ElroRia.Millennium.Stats;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using System;

namespace PELSALIA.Millennium
{
    public class ChangeAllianceNameTagCommand : ClientServerCommand<ChangeAllianceNameTagRequest, ChangeAllianceNameTagResponse>
    {
        /// <summary>
        /// A single error event instance is created with the command and filled by Set on each
        /// failure before it is sent.
        /// </summary>
        private ServerCreateAllianceError _serverCreateAllianceError = new ServerCreateAllianceError();

        public ChangeAllianceNameTagCommand(long allianceId, int consumableWodId, string allianceTag = "", string allianceName = "", bool purchaseAndUse = false) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_CHANGE_ALLIANCE_NAME_TAG) // 99
        {
            Request.AllianceId = allianceId;
            Request.ConsumableWodId = consumableWodId;

            // Name and tag are optional. With allianceTag "" and allianceName "Foo", only
            // Request.Name is set, so one call can change just one of the two.
            if (!String.IsNullOrEmpty(allianceName))
                Request.Name = allianceName;
            if (!String.IsNullOrEmpty(allianceTag))
                Request.Tag = allianceTag;

            // Always assigned, and false by default.
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(ChangeAllianceNameTagResponse response)
        {
            if (response.Error == null)
            {
                // The same alliance object feeds both the general update and the
                // properties-changed event.
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
                EventsManager.SendEvent(new ServerChangedAlliancePropertiesEvent().Set(response.Alliance));
                // Stats from the reply are converted with ToValueStatList before being published.
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // RemainingConsumable reports how much of the spent item is left.
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.RemainingConsumable));
                return;
            }

            // Errors go through the event rather than CommandsUtils.OpenErrorDialog, so the
            // listeners of that event decide how the error is shown.
            EventsManager.SendEvent(_serverCreateAllianceError.Set(response.Error));
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException();
        }
    }
}
