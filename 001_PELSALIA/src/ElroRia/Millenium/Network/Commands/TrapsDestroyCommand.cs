/*
 * Sends a request to destroy a number of one trap type and, on success, publishes stats, a "traps
 * destroyed" notification and the new trap count. Notification details come from the quantity
 * passed to the constructor, not from the response. On error it opens a dialog and throws, sending
 * no events.
 */
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using PelsaliaRequestId = PELSALIA.Millennium.Network.PelsaliaRequestId;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using System.Collections.Generic;
using PELSALIA.Millennium.Network;

namespace ElroRia.Millenium.Network.Commands
{
    public class TrapsDestroyCommand : ClientServerCommand<TrapsDestroyRequest, TrapsDestroyResponse>
    {
        /// <summary>
        /// Retained so ProcessResponse can name the trap type and the destroyed count in the
        /// notification.
        /// </summary>
        private QuantityItemWod _trapsToDestroy;

        public TrapsDestroyCommand(QuantityItemWod trapsToDestroy) : base(PelsaliaRequestId.TRAPS_DESTROY)
        {
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            _trapsToDestroy = trapsToDestroy;
            Request.Quantity = QuantityItemWod.ToProtobufQuantity(_trapsToDestroy);
        }

        public override void ProcessResponse(TrapsDestroyResponse response)
        {
            // Unlike most sibling commands, the success path comes first and the error path sits
            // in the else branch.
            if (response.Error == null)
            {
                TrapsSystem trapsSystem = ElroRia.Moonshots.Shared.Systems.Get<TrapsSystem>();

                string localizedName = trapsSystem.GetLocalizedName(_trapsToDestroy.Id);
                string localizedIcon = trapsSystem.GetIcon(_trapsToDestroy.Id);

                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // The count shown is the requested IntegerQuantity, so it reflects what was asked
                // for, not a server-reported amount.
                EventsManager.SendEvent(new NotificationEvent(localizedIcon, trapsSystem.NotificationTrapsDestroyed.Id, _trapsToDestroy.IntegerQuantity, localizedName));
                // The response quantity is wrapped as a one-entry partial list, so only this trap
                // type's count is touched.
                EventsManager.SendEvent(new ServerTrapsUpdatedEvent().Set(new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> {response.Quantity}, ServerListCompleteState.ListIsPartial));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }
    }
}
