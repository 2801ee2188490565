/*
 * Sends a request to disband a number of one unit type and turns a successful reply into a stats
 * update, a "units disbanded" notification and the new unit count. The requested quantity is kept
 * so the notification can name the unit type and the amount. An error reply opens a dialog and
 * throws before any event is sent.
 */
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using PelsaliaRequestId = PELSALIA.Millennium.Network.PelsaliaRequestId;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Tasks;
using PELSALIA.Millennium.Network;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class UnitsDestroyCommand : ClientServerCommand<UnitsDestroyRequest, UnitsDestroyResponse>
    {
        /// <summary>
        /// Held so ProcessResponse can look up the name and icon and report the requested count.
        /// </summary>
        private QuantityItemWod _unitsToDestroy;

        public UnitsDestroyCommand(QuantityItemWod unitsToDestroy) : base(PelsaliaRequestId.UNIT_DESTROY)
        {
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            _unitsToDestroy = unitsToDestroy;
            Request.Quantity = QuantityItemWod.ToProtobufQuantity(_unitsToDestroy);
        }

        public override void ProcessResponse(UnitsDestroyResponse response)
        {
            if (response.Error != null)
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            UnitsSystem unitsSystem = ElroRia.Moonshots.Shared.Systems.Get<UnitsSystem>();

            string localizedName = unitsSystem.GetLocalizedName(_unitsToDestroy.Id);
            string localizedIcon = unitsSystem.GetIcon(_unitsToDestroy.Id);

            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            // This notification passes the name before the count, the reverse of the trap
            // notifications' argument order.
            EventsManager.SendEvent(new NotificationEvent(localizedIcon, unitsSystem.NotificationUnitsDisbanded.Id, localizedName, _unitsToDestroy.IntegerQuantity));

            // The server's quantity for this unit type is published as a partial list so other
            // unit types are left as they are.
            EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> {response.Quantity}, ServerListCompleteState.ListIsPartial));
        }
    }
}
