/*
 * Asks the server to skip the remaining time of a unit-training task, paying with consumables or
 * hard currency, and publishes the result. A returned task means training is still running and is
 * refreshed. No task means it finished: the unit count is updated and the task removed as
 * completed. Inventory is updated when items come back, and stats are published last.
 */
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Military;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Data;
using PelsaliaRequestId = PELSALIA.Millennium.Network.PelsaliaRequestId;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class UnitsRecruitmentTimeSkipCommand : ClientServerCommand<UnitsRecruitmentTimeSkipRequest, UnitsRecruitmentTimeSkipResponse>
    {
        public UnitsRecruitmentTimeSkipCommand(
            long taskId,
            List<QuantityItemWod> consumables,
            bool useHardCurrency,
            bool purchaseAndUse) : base(PelsaliaRequestId.UNIT_TRAINING_TIME_SKIP)
        {
            Request.TaskId = taskId;
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            // Passing null consumables leaves the request field null rather than converting an
            // empty list.
            Request.ConsumablesToUse = consumables != null ? QuantityItemWod.ToProtobufQuantity(consumables) : null;
            Request.UseHardCurrency = useHardCurrency;
            Request.PurchaseAndUse = purchaseAndUse;
        }

        public override void ProcessResponse(UnitsRecruitmentTimeSkipResponse response)
        {
            if (response.Error != null)
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            // A non-null task in the reply means the skip only shortened the timer.
            if (response.UnitsTask != null)
            {
                UnitTask task = response.UnitsTask.Parse();
                EventsManager.SendEvent(new ServerUnitTasksUpdatedEvent().Set(new List<UnitTask> {task}, ServerListCompleteState.ListIsPartial));
            }
            else
            {
                var unitsQuantities = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> {response.UnitsQuantity};
                EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(unitsQuantities, ServerListCompleteState.ListIsPartial));
                // The removed id is taken from the response, unlike the trap time-skip command,
                // which uses the id it was constructed with.
                EventsManager.SendEvent(new ServerUnitTasksRemovedEvent().Set(new List<long> {response.TaskId}, TaskTerminationReason.TaskCompleted));
            }

            // Only sent when the server returns an item list.
            if (response.ItemList != null)
            {
                EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.ItemList));
            }

            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
        }
    }
}
