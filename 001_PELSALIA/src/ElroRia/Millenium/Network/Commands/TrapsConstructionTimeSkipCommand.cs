/*
 * Asks the server to finish a running trap-construction task early, paying with consumables or
 * hard currency, and publishes the result as client events. The constructor records the task id
 * and fills the request; ProcessResponse then picks one of two paths. If the server still returns
 * a task, it is updated. Otherwise the task is treated as done: the trap count is updated and the
 * task is removed by the stored id. Inventory and stats updates follow.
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
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class TrapsConstructionTimeSkipCommand : ClientServerCommand<TrapsConstructionTimeSkipRequest, TrapsConstructionTimeSkipResponse>
    {
        /// <summary>
        /// Kept because the completion path removes the task by this id; the response's task id is
        /// not used here.
        /// </summary>
        private readonly long _taskId;

        public TrapsConstructionTimeSkipCommand(
            long taskId,
            List<QuantityItemWod> consumables,
            bool useHardCurrency,
            bool purchaseAndUse) : base(PelsaliaRequestId.TRAPS_CONSTRUCTION_TIME_SKIP)
        {
            _taskId = taskId;

            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            // A null consumables list stays null in the request instead of becoming an empty
            // converted list.
            Request.ConsumablesToUse = consumables != null ? QuantityItemWod.ToProtobufQuantity(consumables) : null;
            Request.UseHardCurrency = useHardCurrency;
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(TrapsConstructionTimeSkipResponse response)
        {
            if (response.Error != null)
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            // A non-null task means the skip shortened the timer without finishing it, so only the
            // task is refreshed.
            if (response.TrapsTask != null)
            {
                TrapTask task = response.TrapsTask.Parse();
                EventsManager.SendEvent(new ServerTrapTasksUpdatedEvent().Set(new List<TrapTask> {task}, ServerListCompleteState.ListIsPartial));
            }
            else
            {
                var trapsQuantities = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> {response.TrapsQuantity};
                EventsManager.SendEvent(new ServerTrapsUpdatedEvent().Set(trapsQuantities, ServerListCompleteState.ListIsPartial));
                // The removal uses the id given to the constructor, tagged as completed rather
                // than cancelled.
                EventsManager.SendEvent(new ServerTrapTasksRemovedEvent().Set(new List<long> {_taskId}, TaskTerminationReason.TaskCompleted));
            }

            // The inventory event is only sent when the server returns an item list, e.g. when
            // consumables were spent.
            if (response.ItemList != null)
            {
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.ItemList));
            }

            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
        }
    }
}
