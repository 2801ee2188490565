/*
 * Sends a trap-construction request for the current base and turns the server's reply into client
 * events. The constructor fills the request once; ProcessResponse runs on the reply and either
 * reports error or publishes updates. An instant build produces a completion notification plus a
 * trap-count update, while a timed build publishes the new construction task instead. Stats are
 * published in both cases, and always last.
 */
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Data;
using PelsaliaRequestId = PELSALIA.Millennium.Network.PelsaliaRequestId;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class TrapsConstructionCommand : ClientServerCommand<TrapsConstructionRequest, TrapsConstructionResponse>
    {
        public TrapsConstructionCommand(QuantityItemWod trapsToConstruct, bool isInstant) : base(PelsaliaRequestId.TRAP_CONSTRUCTION)
        {
            // The base id is read from AccountSystem at construction time, so the request targets
            // whichever base is current when the command is created, not when it is sent.
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            Request.Quantity = QuantityItemWod.ToProtobufQuantity(trapsToConstruct);
            Request.IsInstant = isInstant;
        }

        public override void ProcessResponse(TrapsConstructionResponse response)
        {
            // On error the dialog opens and the exception stops processing, so none of the events
            // below are sent.
            if (response.Error != null)
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            if (response.IsInstant)
            {
                TrapsSystem trapsSystem = ElroRia.Moonshots.Shared.Systems.Get<TrapsSystem>();

                string localizedName = trapsSystem.GetLocalizedName(response.Quantity.WodId);
                string localizedIcon = trapsSystem.GetIcon(response.Quantity.WodId);
                // The notification count is the response amount minus the locally owned count,
                // read before the trap update event below is sent; e.g. an amount of 15 with 10
                // owned reports 5.
                var traps = response.Quantity.Amount - trapsSystem.GetOwnedCount(response.Quantity.WodId);

                EventsManager.SendEvent(new NotificationEvent(localizedIcon, trapsSystem.NotificationTrapsProductionComplete.Id, traps, localizedName));

                var trapsQuantities = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> {response.Quantity};

                // The single-entry list is marked partial because it carries only this one trap
                // type.
                EventsManager.SendEvent(new ServerTrapsUpdatedEvent().Set(trapsQuantities, ServerListCompleteState.ListIsPartial));
            }
            else
            {
                // For a timed build the server returns a task rather than a quantity; it is parsed
                // and published as a one-task partial update.
                TrapTask task = response.TrapsTask.Parse();
                EventsManager.SendEvent(new ServerTrapTasksUpdatedEvent().Set(new List<TrapTask> {task}, ServerListCompleteState.ListIsPartial));
            }

            // Stats are published after either branch, so they also follow instant and timed
            // builds alike.
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
        }
    }
}
