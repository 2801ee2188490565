/*
 * Asks the server to cancel a unit-training task on the current base. On success with a confirmed
 * cancellation it publishes updated stats and removes the task. If the server reports the task was
 * not cancelled, no event is sent at all.
 */
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Data;
using PelsaliaRequestId = PELSALIA.Millennium.Network.PelsaliaRequestId;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Tasks;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class UnitsRecruitmentCancelCommand : ClientServerCommand<UnitsRecruitmentCancelRequest, UnitsRecruitmentCancelResponse>
    {
        public UnitsRecruitmentCancelCommand(long taskId) : base(PelsaliaRequestId.UNIT_TRAINING_CANCEL)
        {
            // Both the task id and the base id go into the request, so the cancel is scoped to
            // this base.
            Request.TaskId = taskId;
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
        }

        public override void ProcessResponse(UnitsRecruitmentCancelResponse response)
        {
            if (response.Error != null)
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            // Stats are only published inside this branch, so a reply with IsCanceled false leaves
            // stats untouched.
            if (response.IsCanceled)
            {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // The removed task id comes from the response rather than the constructor
                // argument, and is tagged as cancelled.
                EventsManager.SendEvent(new ServerUnitTasksRemovedEvent().Set(new List<long> {response.TaskId}, TaskTerminationReason.TaskCancelled));
            }
        }
    }
}
